/*
 * Keeps a marker on a unit while its 状态_Buff_绿化带 is above zero. The marker destroys itself once
 * that value is zero or less, or the unit is gone.
 */
using UnityEngine;

public class Buff_绿化带效果 : MonoBehaviour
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
        //效果
        if (PlayerPrefs.GetInt("设置_显示效果", 1) == 1)
        {
            // Read every frame so the saved 设置_显示效果 setting applies at once; it defaults to 1,
            // shown.
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
        if (Data_主属性 != null)
        {
            //存在
            if (Data_主属性.状态_Buff_绿化带 > 0)
            {
                //Pos
                transform.position = Data_主属性.transform.position;
            }
            else
            {
                Destroy(gameObject);
            }
        }
        else
        {
            // Unity's null check is also true for a destroyed unit.
            Destroy(gameObject);
        }
    }
}
