/*
 * Flies a straight shot that also feeds its owner experience. Each physics step places and sorts
 * the armature, moves the shot while it has hit points, and sweeps the collider over the distance
 * just covered. Each qualifying contact spends one hit point, deals physical shot damage and adds
 * the owner's 经验_经验获取 to 经验_经验值. At zero hit points the death animation plays once, and its DEATH
 * event destroys the object.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

//豌豆射手
public class BAI_豌豆射手子弹 : MonoBehaviour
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
        // One manual step sets position, sort order and collider before physics starts.
        FixedUpdate();
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
    }

    // Update is called once per 20 fps
    void FixedUpdate()
    {
        //实时计算
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        // y = 2 gives sort order -100, so lower units draw in front.
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100) + 100;

        //有生命
        if (Data_主属性.抗性_生命值 > 0)
        {
            //移动
            transform.Translate(Data_主属性.移动_移动方向 * Data_主属性.移动_移动速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);
        }

        //实时碰撞箱位置
        float Width = Mathf.Abs(transform.position.x - Data_主属性.碰撞_碰撞箱上位置);
        // The box spans last step's x to now: moving 0.5 makes it 0.5 plus the thickness wide,
        // with its centre shifted by -0.25.
        Data_主属性.Data_Col.size = new Vector2(Width + Data_主属性.碰撞_碰撞箱厚度, Data_主属性.Data_Col.size.y);
        Data_主属性.Data_Col.offset = new Vector2(-Width / 2, Data_主属性.Data_Col.offset.y);
        Data_主属性.碰撞_碰撞箱上位置 = transform.position.x;

        //结算
        if (Data_主属性.抗性_生命值 <= 0 && !Data_主属性.状态_命中)
        {
            // The flag keeps the death animation from restarting on later steps.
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
                //判断敌方
                if (判断_目标判断(保存_目标) == true)
                {
                    // One hit point is used per hit; once it reaches zero, later contacts are
                    // ignored.
                    Data_主属性.抗性_生命值 -= 1;
                    // Zero horizontal motion counts as +1.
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

                    //主程存在
                    if (Data_主属性.判断_主人 != null)
                    {
                        //豌豆击杀加成
                        Data_主属性.判断_主人.经验_经验值 += Data_主属性.判断_主人.经验_经验获取;
                    }
                }
            }
        }
    }

    //判断目标
    bool 判断_目标判断(Data_单位主属性 data)
    {
        //死亡
        if (data.抗性_生命值 <= 0)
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
            // Only 空地 and 低空 units are hittable.
            return false;
        }

        //不同行
        if (data.判断_行 != Data_主属性.判断_行)
        {
            // The lane must match exactly.
            return false;
        }

        return true;
    }

    //事件响应
    void 响应_事件响应(string type, EventObject obj)
    {
        //死亡事件
        if (obj.name == "DEATH")
        {
            // Destruction waits for the death animation's DEATH event.
            Destroy(gameObject);
        }
    }
}
