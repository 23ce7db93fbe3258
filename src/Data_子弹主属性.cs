/*
 * Shared state of one bullet: its armature and swept collider, height, lane, camp, owner and
 * targets, hit points, motion and attack stats. The bullet scripts read and write these fields;
 * Awake stores the spawn x as the swept collider's last position.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

public class Data_子弹主属性 : MonoBehaviour
{
    //组件
    [Header("组件")]
    public UnityArmatureComponent Data_Arm;
    public BoxCollider2D Data_Col;
    //判断
    [Header("判断")]
    public float 判断_高度;
    public int 判断_行;
    public int 判断_阵营;
    public Data_单位主属性 判断_主人;
    public Data_单位主属性 判断_当前目标;
    public List<Data_单位主属性> 判断_当前目标集 = new List<Data_单位主属性>();
    //抗性
    [Header("抗性")]
    public float 抗性_生命值 = 1;
    //状态
    [Header("状态")]
    public bool 状态_命中;
    //移动
    [Header("移动")]
    public Vector3 移动_移动方向 = new Vector3(1, 0, 0);
    public float 移动_移动速度;
    public float 移动_Y速度;
    public float 移动_速度倍率 = 1;
    //碰撞
    [Header("碰撞")]
    public float 碰撞_碰撞箱上位置;
    public float 碰撞_碰撞箱厚度;
    //攻击
    [Header("攻击")]
    public float 攻击_伤害;
    public float 攻击_力度;
    public float 攻击_击退;
    public float 攻击_破甲比例 = 1;
    public float 攻击_防具穿透;

    void Awake()
    {
        //出生位置
        碰撞_碰撞箱上位置 = transform.position.x;
    }
}
