/*
 * Rotates this pivot about z each frame at 80 degrees per second times game speed. The sign comes
 * from the unit's 移动_前进方向, and the pivot stays still without a unit.
 */
using UnityEngine;

public class BAI_繁花守卫子弹支点 : MonoBehaviour
{
    //组件
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Data_主属性 != null)
        {
            //自转
            transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * -80 * Data_主属性.移动_前进方向);
        }
    }
}
