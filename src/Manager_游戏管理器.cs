/*
 * The running game's manager. GetManager is the instance, 游戏属性_游戏速度 scales every motion
 * (1 is normal), and 单位集 holds each lane's units; 单位集_获取 gives null for a lane with no list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Manager_游戏管理器 : MonoBehaviour
{
    //实例
    public static Manager_游戏管理器 GetManager { get; private set; }
    //游戏属性
    [Header("游戏属性")]
    public float 游戏属性_游戏速度 = 1;
    //各行单位
    public Dictionary<int, List<Data_单位主属性>> 单位集 = new Dictionary<int, List<Data_单位主属性>>();

    void Awake()
    {
        GetManager = this;
    }

    //获取该行单位
    public List<Data_单位主属性> 单位集_获取(int 行)
    {
        单位集.TryGetValue(行, out List<Data_单位主属性> list);
        return list;
    }
}
