/*
 * Shared state of one unit: hit points and armour, camp, lane, collision type and size, the four
 * 无法检测 flags, facing, attack stats and their modifiers, experience and statuses. On Start it joins
 * its lane's list in Manager_游戏管理器, and it leaves that list when destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class Data_单位主属性 : MonoBehaviour
{
    //抗性
    [Header("抗性")]
    public float 抗性_生命值 = 100;
    public float 抗性_生命值_尸体;
    public float 抗性_防具_生命值;
    public bool 抗性_防具_头部保护;
    //判断
    [Header("判断")]
    public int 判断_阵营;
    public int 判断_行;
    public 单位_碰撞类型 判断_碰撞类型;
    public float 判断_碰撞范围;
    public float 判断_高度;
    public float 判断_身高 = 1;
    public float 判断_体型 = 1;
    //无法检测
    [Header("无法检测")]
    public bool 无法检测_真实;
    public bool 无法检测_隐形;
    public bool 无法检测_远程;
    public bool 无法检测_子弹;
    //属性
    [Header("属性")]
    public float 属性_尺寸 = 1;
    public float 移动_前进方向 = 1;
    //攻击
    [Header("攻击")]
    public float 攻击_伤害;
    public float 攻击_力度;
    public float 攻击_击退;
    public float 攻击_破甲比例 = 1;
    public float 攻击_防具穿透;
    //状态
    [Header("状态")]
    public float 状态_修正_攻击伤害 = 1;
    public float 状态_修正_破甲比例 = 1;
    public float 状态_修正_防具穿透 = 1;
    public float 状态_晕厥;
    public float 状态_水壶;
    public float 状态_Buff_绿化带;
    //经验
    [Header("经验")]
    public float 经验_经验值;
    public float 经验_经验获取;

    // Use this for initialization
    void Start()
    {
        Manager_游戏管理器 manager = Manager_游戏管理器.GetManager;
        //新建该行
        if (manager.单位集_获取(判断_行) == null)
        {
            manager.单位集[判断_行] = new List<Data_单位主属性>();
        }
        //加入该行
        manager.单位集_获取(判断_行).Add(this);
    }

    //销毁
    void OnDestroy()
    {
        //离开该行
        Manager_游戏管理器.GetManager.单位集_获取(判断_行)?.Remove(this);
    }
}
