/*
 * Applies outcomes to units. 输出_伤害: the share 防具穿透 of the damage goes straight to 抗性_生命值;
 * the rest meets the armour 抗性_防具_生命值 first, which loses that rest × 破甲比例, and whatever the
 * armour cannot cover reaches 抗性_生命值; then the target is pushed along x by 击退 × 方向. 输出_状态
 * sets the named status, 输出_音效 plays a clip, 输出_阵营_近战碰撞 gives a melee collision its camp.
 */
using UnityEngine;

public static class 输出
{
    //伤害
    public static void 输出_伤害(GameObject 目标, GameObject 来源, float 伤害, float 力度, float 击退, float 方向,
        伤害_属性类型 属性类型, 伤害_弹药类型 弹药类型, float 破甲比例, float 防具穿透)
    {
        Data_单位主属性 data = 目标.GetComponent<Data_单位主属性>();
        if (data == null)
        {
            return;
        }
        //穿透部分
        float 穿透 = 伤害 * 防具穿透;
        float 剩余 = 伤害 - 穿透;
        //防具优先
        if (data.抗性_防具_生命值 > 0)
        {
            data.抗性_防具_生命值 -= 剩余 * 破甲比例;
            剩余 = 0;
            //防具击穿
            if (data.抗性_防具_生命值 < 0)
            {
                剩余 = -data.抗性_防具_生命值 / 破甲比例;
                data.抗性_防具_生命值 = 0;
            }
        }
        data.抗性_生命值 -= 穿透 + 剩余;
        //击退
        目标.transform.Translate(new Vector3(击退 * 方向, 0, 0), Space.World);
    }

    //状态
    public static void 输出_状态(Data_单位主属性 data, string 状态, float 数值)
    {
        //晕厥
        if (状态 == "晕厥")
        {
            data.状态_晕厥 = 数值;
        }
    }

    //音效
    public static void 输出_音效(AudioClip 音效)
    {
        Debug.Log("音效: " + 音效.name);
    }

    //近战碰撞阵营
    public static void 输出_阵营_近战碰撞(Transform 碰撞, int 阵营)
    {
        碰撞.GetComponent<Data_子弹碰撞主属性>().判断_阵营 = 阵营;
    }
}
