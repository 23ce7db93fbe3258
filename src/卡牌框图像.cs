/*
 * Sets an Image's sprite to a card frame chosen by 卡牌框类型, indexing into everything loaded from the
 * Resources folder UI_卡槽; other types leave the sprite unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
public class 卡牌框图像
{
    public static void 输出_图片(卡牌框类型 K, Image S)
    {
        // The whole folder is loaded on each call, and the fixed indexes depend on the order
        // LoadAll returns.
        object[] List = Resources.LoadAll("UI_卡槽");
        switch (K)
        {
            case 卡牌框类型.初始:
                S.sprite = (Sprite)List[14];
                break;
            case 卡牌框类型.植物:
                S.sprite = (Sprite)List[5];
                break;
            case 卡牌框类型.升级:
                S.sprite = (Sprite)List[7];
                break;
            case 卡牌框类型.技能:
                S.sprite = (Sprite)List[11];
                break;
            case 卡牌框类型.装备:
                S.sprite = (Sprite)List[12];
                break;
        }
    }
}
