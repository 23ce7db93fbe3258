/*
 * Flies a lobbed shot. Each step moves it horizontally and integrates height from a Y speed that
 * gravity lowers. Once height falls to 1 or less the shot is armed, and touching the ground after
 * that ends it. A direct hit needs the bullet's height ±0.5 to overlap the target's span from
 * 判断_高度 to 判断_身高, then deals physical damage and may stun. On settling it plays a sound and
 * splashes every other valid unit in its lane and the lanes beside it.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

//西瓜投手
public class BAI_西瓜投手子弹 : MonoBehaviour
{
    //组件
    [Header("组件")]
    public Data_子弹主属性 Data_主属性;
    //音效
    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    //判断
    [Header("判断")]
    public bool 判断_落地;

    // Use this for initialization
    void Start()
    {
        Data_主属性.Data_Arm.animation.Play("zd_stand", -1);
        FixedUpdate();
        // The DEATH frame event of zd_death destroys the object.
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
    }

    // Update is called once per 20 fps
    void FixedUpdate()
    {
        //实时计算
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        // Depth sorting by screen y, as with the straight shots.
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100) + 100;

        //有生命
        if (Data_主属性.抗性_生命值 > 0)
        {
            //旋转
            Data_主属性.Data_Arm.transform.Rotate(new Vector3(0, 0, 1) * Mathf.Sign(Data_主属性.移动_移动方向.x) * -600 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);

            //移动
            transform.Translate(Data_主属性.移动_移动方向 * Data_主属性.移动_移动速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);

            //高度变化
            Data_主属性.判断_高度 += Data_主属性.移动_Y速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Data_主属性.移动_速度倍率;

            //Y速度下行
            Data_主属性.移动_Y速度 -= 50 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Data_主属性.移动_速度倍率;
            // Height is clamped at 0. If the shot dips below 0 before it is armed, the check below
            // arms it at 0, and the next step's fall ends it.
            if (Data_主属性.判断_高度 < 0)
            {
                Data_主属性.判断_高度 = 0;
                //落地
                if (判断_落地)
                {
                    Data_主属性.抗性_生命值 = 0;
                }
            }

            //接近地面
            if (判断_落地 == false && Data_主属性.判断_高度 <= 1)
            {
                判断_落地 = true;
                //重置碰撞重新判定
                transform.GetComponent<Collider2D>().enabled = false;
                // Re-enabling the collider makes units already overlapped be checked again now
                // that the shot is low.
                transform.GetComponent<Collider2D>().enabled = true;
            }
        }

        //实时碰撞箱位置
        float Width = Mathf.Abs(transform.position.x - Data_主属性.碰撞_碰撞箱上位置);
        Data_主属性.Data_Col.size = new Vector2(Width + Data_主属性.碰撞_碰撞箱厚度, Data_主属性.Data_Col.size.y);
        Data_主属性.Data_Col.offset = new Vector2(-Width / 2, Data_主属性.Data_Col.offset.y);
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
                // Once the stored target stops qualifying, it is dropped and overlaps are
                // re-reported.
                transform.GetComponent<Collider2D>().enabled = true;
            }
        }

        //结算
        if (Data_主属性.抗性_生命值 <= 0 && !Data_主属性.状态_命中)
        {
            //播放音效
            输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
            // The flag makes the splash below happen once.
            Data_主属性.状态_命中 = true;
            Data_主属性.Data_Arm.animation.Play("zd_death", -1);
            Data_主属性.Data_Arm.animation.timeScale = 1;
            Data_主属性.Data_Arm.transform.Rotate(new Vector3(0, 0, 1) * Random.Range(0f, 360f));

            Manager_游戏管理器 manager = Manager_游戏管理器.GetManager;
            // Lanes with no unit list are skipped; lanes row-1 to row+1 are gathered.
            List<Data_单位主属性> list = new List<Data_单位主属性>();
            //敌我中间行
            if (manager.单位集_获取(Data_主属性.判断_行) != null)
            {
                //加入单位
                list.AddRange(manager.单位集_获取(Data_主属性.判断_行));
            }
            //敌我上行
            if (manager.单位集_获取(Data_主属性.判断_行 + 1) != null)
            {
                //加入单位
                list.AddRange(manager.单位集_获取(Data_主属性.判断_行 + 1));
            }
            //敌我下行
            if (manager.单位集_获取(Data_主属性.判断_行 - 1) != null)
            {
                //加入单位
                list.AddRange(manager.单位集_获取(Data_主属性.判断_行 - 1));
            }
            //遍历单位
            for (int i = 0; i < list.Count; i++)
            {
                // Null entries are skipped, and the range check excludes the directly hit unit.
                if (list[i] != null && 判断_目标判断_范围(list[i]))
                {
                    //临时随机
                    float power = Random.Range(0.75f, 1.25f);
                    // Splash gives 30% damage (40 becomes 12), half force and knockback times a
                    // 0.75–1.25 roll, and half armour break. The raw horizontal direction
                    // component is passed as the knockback side.
                    输出.输出_伤害(list[i].gameObject, gameObject, Data_主属性.攻击_伤害 * 0.3f, Data_主属性.攻击_力度 * power * 0.5f,
                            Data_主属性.攻击_击退 * power * 0.5f, Data_主属性.移动_移动方向.x, 伤害_属性类型.物理, 伤害_弹药类型.爆炸, Data_主属性.攻击_破甲比例 * 0.5f, Data_主属性.攻击_防具穿透);
                }
            }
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
                //高度上下限
                if (Data_主属性.判断_高度 + 0.5f >= 保存_目标.判断_高度 && Data_主属性.判断_高度 - 0.5f <= 保存_目标.判断_身高)
                {
                    //判断敌方
                    if (判断_目标判断(保存_目标) == true)
                    {
                        //存储当前目标
                        Data_主属性.判断_当前目标 = 保存_目标;

                        //削减生命
                        Data_主属性.抗性_生命值 -= 1;
                        // Knockback side is ±1 from horizontal motion; zero counts as +1.
                        float direction = 1;
                        if (Data_主属性.移动_移动方向.x < 0)
                        {
                            direction = -1;
                        }
                        //输出伤害对方
                        输出.输出_伤害(保存_目标.gameObject, gameObject, Data_主属性.攻击_伤害, Data_主属性.攻击_力度,
                            Data_主属性.攻击_击退, direction, 伤害_属性类型.物理, 伤害_弹药类型.射击, Data_主属性.攻击_破甲比例, Data_主属性.攻击_防具穿透);

                        //概率昏迷
                        if (保存_目标.判断_体型 <= 2)
                        {
                            // Only 判断_体型 of 2 or less can be stunned, and only when there is no
                            // head protection or the armour's hit points are gone.
                            if (!保存_目标.抗性_防具_头部保护 || 保存_目标.抗性_防具_生命值 <= 0)
                            {
                                // Chance is 60 divided by 体型 percent: 体型 1 gives 60%, 体型 2 gives
                                // 30%.
                                if (UnityEngine.Random.Range(0f, 100f) <= 60 / 保存_目标.判断_体型)
                                {
                                    // Applies status 晕厥 with value 4 through 输出_状态.
                                    输出.输出_状态(保存_目标, "晕厥", 4);
                                }
                            }
                        }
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
        if (data.判断_碰撞类型 != 单位_碰撞类型.空地 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮)
        {
            // Unlike straight shots, 低矮 units can be hit here too.
            return false;
        }

        //不同行
        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }

        return true;
    }

    //判断目标
    bool 判断_目标判断_范围(Data_单位主属性 data)
    {
        //死亡
        if (data.抗性_生命值 <= 0)
        {
            return false;
        }

        //同阵营or重复单位
        if (Data_主属性.判断_阵营 == data.判断_阵营 || data == Data_主属性.判断_当前目标)
        {
            // The direct target has already taken the full hit, so the splash leaves it out.
            return false;
        }

        //无法检测
        if (data.无法检测_真实 == true || data.无法检测_隐形 == true || data.无法检测_远程 == true || data.无法检测_子弹 == true)
        {
            return false;
        }

        //不同碰撞
        if (data.判断_碰撞类型 != 单位_碰撞类型.空地 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮)
        {
            return false;
        }

        //距离&&行
        if (Mathf.Abs(transform.position.x - data.transform.position.x)- data.判断_碰撞范围 * data.属性_尺寸 > 2 || 
            Mathf.Abs(data.判断_行 - Data_主属性.判断_行) > 1)
        {
            // Example: a gap of 2.5 with range 0.5 and size 1 leaves 2.0, which is not over 2, so
            // the unit is hit; a lane more than one away is never hit.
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
            // The object is destroyed only when the death animation raises DEATH.
            Destroy(gameObject);
        }
    }
}
