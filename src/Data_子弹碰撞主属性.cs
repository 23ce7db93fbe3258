/*
 * Sits on the blade's collision child. Its trigger adds each unit of another camp to the blade's
 * 判断_当前目标集 once, and removes a unit when it leaves. 判断_阵营 is set by 输出_阵营_近战碰撞.
 */
using UnityEngine;

public class Data_子弹碰撞主属性 : MonoBehaviour
{
    //组件
    [Header("组件")]
    public Data_子弹主属性 Data_主属性;
    //判断
    [Header("判断")]
    public int 判断_阵营;

    //进入
    void OnTriggerEnter2D(Collider2D collision)
    {
        Data_单位主属性 保存_目标 = collision.GetComponent<Data_单位主属性>();
        //敌方单位
        if (保存_目标 != null && 保存_目标.判断_阵营 != 判断_阵营 && !Data_主属性.判断_当前目标集.Contains(保存_目标))
        {
            Data_主属性.判断_当前目标集.Add(保存_目标);
        }
    }

    //离开
    void OnTriggerExit2D(Collider2D collision)
    {
        Data_主属性.判断_当前目标集.Remove(collision.GetComponent<Data_单位主属性>());
    }
}
