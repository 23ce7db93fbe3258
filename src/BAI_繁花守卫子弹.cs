/*
 * Drives a spinning blade bound to an owner unit. While alive, each physics step rescans 判断_当前目标集
 * and keeps the foe with the highest 攻击_伤害, breaking ties by nearness, then chases it. With no foe
 * it heads for a point 1.75 units along Data_目标's up axis. Movement snaps onto the goal instead of
 * overshooting, and the collider is swept the same way as a straight shot's. Each hit copies the
 * owner's current stats with a random strength roll, spends a hit point and deals magic damage.
 * Losing the owner zeroes hit points and plays the death animation, whose DEATH event destroys the
 * object.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

//繁花守卫
public class BAI_繁花守卫子弹 : MonoBehaviour
{
    //组件
    [Header("组件")]
    public Data_子弹主属性 Data_主属性;
    /// <summary>
    /// Its transform is passed with the camp to 输出_阵营_近战碰撞 once in Start.
    /// </summary>
    public Data_子弹碰撞主属性 Data_子弹碰撞;
    /// <summary>
    /// Orbit anchor; while it is null the orbit state keeps the last Data_移动目标.
    /// </summary>
    public Transform Data_目标;
    /// <summary>
    /// Point being approached, also the snap target that keeps the blade from passing it.
    /// </summary>
    public Vector3 Data_移动目标;
    //状态
    [Header("状态")]
    public 繁花守卫子弹状态 状态_子弹状态;
    //音效
    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    // Use this for initialization
    void Start()
    {
        Data_主属性.Data_Arm.animation.Play("zd_stand", -1);
        // One manual step positions and sizes everything before the first physics tick.
        FixedUpdate();
        Data_主属性.Data_Arm.AddEventListener(EventObject.FRAME_EVENT, 响应_事件响应);
        //阵营碰撞
        输出.输出_阵营_近战碰撞(Data_子弹碰撞.transform, Data_主属性.判断_阵营);
    }

    // Update is called once per 20 fps
    void FixedUpdate()
    {
        // Spin direction follows the owner's 移动_前进方向; the default 1 is used only after the owner
        // is gone.
        float direction = 1;
        if (Data_主属性.判断_主人 == null)
        {
            // A missing owner ends the blade: the settle block below then plays the death
            // animation.
            Data_主属性.抗性_生命值 = 0;
        }
        else
        {
            direction = Data_主属性.判断_主人.移动_前进方向;
        }

        //实时计算
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        // Same depth rule as other bullets: y = 2 gives sort order -100.
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100) + 100;
        //飞剑旋转
        Data_主属性.Data_Arm.transform.Rotate(new Vector3(0, 0, 1) * direction * -200 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);

        //有生命
        if (Data_主属性.抗性_生命值 > 0)
        {
            //取消锁定目标
            Data_主属性.判断_当前目标 = null;
            //存在敌人
            if (Data_主属性.判断_当前目标集.Count > 0)
            {
                // The target is cleared before this loop, so the first valid foe is accepted and
                // later ones replace it only if they beat it. Damages 10, 30, 30 pick the 10,
                // switch to the first 30, and the second 30 wins only if it is strictly closer.
                for (int i = 0; i < Data_主属性.判断_当前目标集.Count; i++)
                {
                    //敌人顺势
                    if (判断_目标判断(Data_主属性.判断_当前目标集[i]))
                    {
                        Data_主属性.判断_当前目标 = Data_主属性.判断_当前目标集[i];
                    }
                }
            }

            //发现锁定目标
            if (Data_主属性.判断_当前目标 != null)
            {
                //追击中
                状态_子弹状态 = 繁花守卫子弹状态.追踪;
                // Chasing aims at the foe's current position, recomputed every step.
                Data_移动目标 = Data_主属性.判断_当前目标.transform.position;
                Data_主属性.移动_移动方向 = (Data_移动目标 - transform.position).normalized;
            }
            else
            {
                //环绕中
                状态_子弹状态 = 繁花守卫子弹状态.环绕;
                // In orbit with no anchor, direction and goal keep their previous values.
                if (Data_目标 != null)
                {
                    //暂定中距离目标
                    Data_移动目标 = Data_目标.transform.position + Data_目标.transform.up * 1.75f;
                    Data_主属性.移动_移动方向 = (Data_移动目标 - transform.position).normalized;
                }
            }
        }

        //防止出格，移动
        if (Vector3.Distance(transform.position, Data_移动目标) < Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Data_主属性.移动_移动速度)
        {
            // Snaps when the goal is nearer than one step's travel: speed 4, deltaTime 0.02 and
            // game speed 1 give 0.08, so any distance under 0.08 lands exactly on it.
            transform.position = Data_移动目标;
        }
        else
        {
            //普通移动
            transform.Translate(Data_主属性.移动_移动方向 * Data_主属性.移动_移动速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);
        }

        //实时碰撞箱位置
        float Width = Mathf.Abs(transform.position.x - Data_主属性.碰撞_碰撞箱上位置);
        // The swept collider spans last step's x to now, as with straight shots.
        Data_主属性.Data_Col.size = new Vector2(Width + Data_主属性.碰撞_碰撞箱厚度, Data_主属性.Data_Col.size.y);
        Data_主属性.Data_Col.offset = new Vector2(-Width / 2, Data_主属性.Data_Col.offset.y);
        Data_主属性.碰撞_碰撞箱上位置 = transform.position.x;


        //结算
        if (Data_主属性.抗性_生命值 <= 0 && !Data_主属性.状态_命中)
        {
            // The flag makes the death animation start only once.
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
                    //主程存在
                    if (Data_主属性.判断_主人 != null)
                    {
                        //输入属性
                        Data_主属性.攻击_伤害 = Data_主属性.判断_主人.攻击_伤害 * Data_主属性.判断_主人.状态_修正_攻击伤害;
                        //临时随机
                        float power = Random.Range(0.5f, 1.5f);
                        // One roll scales knockback and force together: power 0.8 gives 80% of the
                        // owner's values for both.
                        Data_主属性.攻击_击退 = Data_主属性.判断_主人.攻击_击退 * power;
                        Data_主属性.攻击_力度 = Data_主属性.判断_主人.攻击_力度 * power;
                        // Damage, armour break and penetration are refreshed from the owner's live
                        // stats and modifiers at every hit.
                        Data_主属性.攻击_破甲比例 = Data_主属性.判断_主人.攻击_破甲比例 * Data_主属性.判断_主人.状态_修正_破甲比例;
                        Data_主属性.攻击_防具穿透 = Data_主属性.判断_主人.攻击_防具穿透 * Data_主属性.判断_主人.状态_修正_防具穿透;

                        //削减生命
                        Data_主属性.抗性_生命值 -= 1;
                        // Knockback side follows the blade's current horizontal heading, which can
                        // flip while it orbits.
                        float direction = 1;
                        if (Data_主属性.移动_移动方向.x < 0)
                        {
                            direction = -1;
                        }
                        //输出伤害对方
                        输出.输出_伤害(保存_目标.gameObject, gameObject, Data_主属性.攻击_伤害, Data_主属性.攻击_力度,
                            Data_主属性.攻击_击退, direction, 伤害_属性类型.魔法, 伤害_弹药类型.射击, Data_主属性.攻击_破甲比例, Data_主属性.攻击_防具穿透);
                        //播放音效
                        输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                    }
                }
            }
        }
    }

    //判断目标
    bool 判断_目标判断(Data_单位主属性 data)
    {
        //尸体
        if (data.抗性_生命值 <= data.抗性_生命值_尸体)
        {
            // A unit at or below its corpse threshold no longer counts, even if its hit points are
            // above zero.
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
            return false;
        }

        //存在当前目标
        if (Data_主属性.判断_当前目标 != null)
        {
            // Against a current target, higher 攻击_伤害 wins and lower loses. On a tie the unit must
            // be strictly nearer after subtracting collision range × size from each distance. The
            // current target itself skips this and passes.
            if (data != Data_主属性.判断_当前目标)
            {
                //攻击力
                if (data.攻击_伤害 > Data_主属性.判断_当前目标.攻击_伤害)
                {
                    return true;
                }
                else if (data.攻击_伤害 < Data_主属性.判断_当前目标.攻击_伤害)
                {
                    return false;
                }
                else
                {
                    //距离
                    if (Vector3.Distance(transform.position, data.transform.position) - data.判断_碰撞范围 * data.属性_尺寸 >=
                        Vector3.Distance(transform.position, Data_主属性.判断_当前目标.transform.position) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸)
                    {
                        return false;
                    }
                }
            }
        }

        // Also reached when nothing is locked yet, so any foe that passes the earlier filters
        // qualifies.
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

    //繁花守卫子弹状态
    public enum 繁花守卫子弹状态
    {
        /// <summary>
        /// Orbiting around the anchor point.
        /// </summary>
        环绕,
        /// <summary>
        /// Chasing the locked foe; the state is reassigned every step while alive.
        /// </summary>
        追踪
    }
}
