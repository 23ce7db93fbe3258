/*
 * Flies a straight shot and resolves its hits. Each physics step places the DragonBones armature
 * at the bullet's height, sorts it by screen y, moves it while it has hit points left, and
 * stretches the collider over the distance covered since the last step. If the shared current
 * target stops qualifying, the step drops it. OnTriggerEnter2D spends one hit point per qualifying
 * enemy and deals physical shot damage through 输出. At zero hit points the death animation starts
 * once, and its DEATH frame event destroys the object.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

//竹笋炮手
public class BAI_竹笋炮手子弹 : MonoBehaviour
{
    //组件
    [Header("组件")]
    public Data_子弹主属性 Data_主属性;
    //音效
    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    // Use this for initialization
    void Start()
    {
        Data_主属性.Data_Arm.animation.Play("zd_stand", -1);
        // Running one step by hand sets height, sort order and collider before the first physics
        // tick.
        FixedUpdate();
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
    }

    // Update is called once per 20 fps
    void FixedUpdate()
    {
        //实时计算
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        // Lower units draw in front: y = 2 gives -200 + 100 = -100, y = -1 gives 200.
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100) + 100;

        //有生命
        if (Data_主属性.抗性_生命值 > 0)
        {
            //移动
            transform.Translate(Data_主属性.移动_移动方向 * Data_主属性.移动_移动速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);
        }

        //实时碰撞箱位置
        float Width = Mathf.Abs(transform.position.x - Data_主属性.碰撞_碰撞箱上位置);
        // Swept box: moving from x = 3 to 3.5 gives Width 0.5, so the box grows to 0.5 plus the
        // thickness and its centre shifts by -0.25, which keeps a fast bullet from skipping thin
        // targets.
        Data_主属性.Data_Col.size = new Vector2(Width + Data_主属性.碰撞_碰撞箱厚度, Data_主属性.Data_Col.size.y);
        Data_主属性.Data_Col.offset = new Vector2(-Width / 2, Data_主属性.Data_Col.offset.y);
        // Saved for the next step's width; the step must read the old value before this write.
        Data_主属性.碰撞_碰撞箱上位置 = transform.position.x;

        //存在当前目标
        if (Data_主属性.判断_当前目标 != null)
        {
            //无法判断
            if (判断_目标判断(Data_主属性.判断_当前目标) == false)
            {
                //清空
                Data_主属性.判断_当前目标 = null;
                //重置碰撞重新判定
                transform.GetComponent<Collider2D>().enabled = false;
                // Turning the collider off and on makes Unity re-report overlaps, so units already
                // inside can fire OnTriggerEnter2D again.
                transform.GetComponent<Collider2D>().enabled = true;
            }
        }

        //结算
        if (Data_主属性.抗性_生命值 <= 0 && !Data_主属性.状态_命中)
        {
            // Setting the flag first makes this block run once, although hit points stay at zero
            // on later steps.
            Data_主属性.状态_命中 = true;
            Data_主属性.Data_Arm.animation.Play("zd_death", -1);
            Data_主属性.Data_Arm.animation.timeScale = 1;
            Data_主属性.Data_Arm.transform.Rotate(new Vector3(0, 0, 1) * Random.Range(0f, 360f));
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    //存在碰撞
    void OnTriggerEnter2D(Collider2D collision)
    {
        //有生命
        if (Data_主属性.抗性_生命值 > 0)
        {
            //判断单位
            Data_单位主属性 保存_目标 = collision.GetComponent<Data_单位主属性>();
            //存在该组件
            if (保存_目标 != null)
            {
                //存在当前目标
                if (Data_主属性.判断_当前目标 != null)
                {
                    //非目标
                    if (保存_目标 != Data_主属性.判断_当前目标)
                    {
                        //退出
                        return;
                    }
                }

                //判断敌方
                if (判断_目标判断(保存_目标) == true)
                {
                    // With one hit point the bullet stops after its first hit, and the life check
                    // above ignores later contacts.
                    Data_主属性.抗性_生命值 -= 1;
                    // Knockback side comes from the sign of the horizontal motion; zero x counts
                    // as forward (+1).
                    float direction = 1;
                    if (Data_主属性.移动_移动方向.x < 0)
                    {
                        direction = -1;
                    }
                    //输出伤害对方
                    输出.输出_伤害(保存_目标.gameObject, gameObject, Data_主属性.攻击_伤害, Data_主属性.攻击_力度,
                        Data_主属性.攻击_击退, direction, 伤害_属性类型.物理, 伤害_弹药类型.射击, Data_主属性.攻击_破甲比例, Data_主属性.攻击_防具穿透);
                    //播放音效
                    输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                }
            }
        }
    }

    //判断目标
    bool 判断_目标判断(Data_单位主属性 data)
    {
        //死亡
        if(data.抗性_生命值 <= 0)
        {
            return false;
        }

        //同阵营
        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }

        //无法检测
        if (data.无法检测_真实 == true || data.无法检测_隐形 == true || data.无法检测_远程 == true || data.无法检测_子弹 == true)
        {
            return false;
        }

        //不同碰撞
        if (data.判断_碰撞类型 != 单位_碰撞类型.空地 && data.判断_碰撞类型 != 单位_碰撞类型.低空)
        {
            // Only units with collision type 空地 or 低空 can be hit by this shot.
            return false;
        }

        //不同行
        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }

        // Passing means a living enemy that none of the four 无法检测 flags hides, in exactly the same
        // lane.
        return true;
    }

    //事件响应
    void 响应_事件响应(string type, EventObject obj)
    {
        //死亡事件
        if (obj.name == "DEATH")
        {
            // The DEATH frame event is expected from the zd_death animation started in
            // FixedUpdate.
            Destroy(gameObject);
        }
    }
}
