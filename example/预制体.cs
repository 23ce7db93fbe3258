/*
 * What Unity's prefabs would hold, built with the stand-ins: the manager, a unit, each bullet with
 * its armature and swept collider, the blade on its pivot with its collision child, the markers.
 * Lane n lies at y = n.
 */
using UnityEngine;
using UnityEngine.Rendering;
using DragonBones;

public static class 预制体
{
    //管理器
    public static Manager_游戏管理器 管理器()
    {
        // AddComponent runs Awake at once, so GetManager points at this manager before any unit is
        // built.
        return new GameObject("管理器").AddComponent<Manager_游戏管理器>();
    }

    //子物体, 位于父物体原点
    static GameObject 子物体(string 名称, Transform 父)
    {
        GameObject obj = new GameObject(名称);
        // The parent setter keeps the world position, so localPosition is reset afterwards.
        // Setting it before the parent would leave the child where it was, not at the parent's
        // origin.
        obj.transform.parent = 父;
        obj.transform.localPosition = new Vector3(0, 0, 0);
        return obj;
    }

    //单位
    public static Data_单位主属性 单位(string 名称, int 阵营, int 行, float x, float 生命值 = 100, float 防具 = 0)
    {
        GameObject obj = new GameObject(名称);
        obj.transform.position = new Vector3(x, 行, 0);
        // The box is 0.8 wide and 2 tall around the unit. Two boxes touch when twice the centre
        // gap is less than the sum of their sizes on both axes.
        obj.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 2);
        Data_单位主属性 data = obj.AddComponent<Data_单位主属性>();
        data.判断_阵营 = 阵营;
        data.判断_行 = 行;
        data.抗性_生命值 = 生命值;
        data.抗性_防具_生命值 = 防具;
        data.判断_身高 = 1.5f;
        data.判断_碰撞范围 = 0.4f;
        return data;
    }

    //子弹主体
    static Data_子弹主属性 子弹(string 名称, int 阵营, int 行, Vector3 位置, float 速度, float 伤害)
    {
        GameObject obj = new GameObject(名称);
        // The position is set before Data_子弹主属性 is added, because its Awake stores the current x
        // as 碰撞_碰撞箱上位置. Adding it first would record x 0.
        obj.transform.position = 位置;
        GameObject arm = 子物体("Arm", obj.transform);
        arm.AddComponent<SortingGroup>();
        Data_子弹主属性 data = obj.AddComponent<Data_子弹主属性>();
        data.Data_Arm = arm.AddComponent<UnityArmatureComponent>();
        data.Data_Arm.dataFile = "子弹_ske.json";
        data.Data_Col = obj.AddComponent<BoxCollider2D>();
        data.Data_Col.size = new Vector2(0.1f, 0.2f);
        data.碰撞_碰撞箱厚度 = 0.1f;
        data.判断_阵营 = 阵营;
        data.判断_行 = 行;
        data.移动_移动速度 = 速度;
        data.攻击_伤害 = 伤害;
        return data;
    }

    public static BAI_竹笋炮手子弹 竹笋(int 阵营, int 行, float x)
    {
        BAI_竹笋炮手子弹 bullet = 子弹("竹笋炮手子弹", 阵营, 行, new Vector3(x, 行, 0), 10, 30).gameObject.AddComponent<BAI_竹笋炮手子弹>();
        // The field is set after AddComponent, so the bullet script's Awake runs before it is
        // filled. It is only there from the first frame's Start on.
        bullet.Data_主属性 = bullet.GetComponent<Data_子弹主属性>();
        bullet.音效_攻击.Add(new AudioClip { name = "竹笋命中" });
        return bullet;
    }

    public static BAI_豌豆射手子弹 豌豆(Data_单位主属性 主人, float x)
    {
        BAI_豌豆射手子弹 bullet = 子弹("豌豆射手子弹", 主人.判断_阵营, 主人.判断_行, new Vector3(x, 主人.判断_行, 0), 10, 20).gameObject.AddComponent<BAI_豌豆射手子弹>();
        bullet.Data_主属性 = bullet.GetComponent<Data_子弹主属性>();
        bullet.Data_主属性.判断_主人 = 主人;
        bullet.音效_攻击.Add(new AudioClip { name = "豌豆命中" });
        return bullet;
    }

    //抛射: 高度与Y速度
    public static BAI_西瓜投手子弹 西瓜(int 阵营, int 行, float x, float 高度, float Y速度)
    {
        // The melon moves forward at speed 5 and deals damage 40. Its height and Y speed are set
        // from the arguments below.
        BAI_西瓜投手子弹 bullet = 子弹("西瓜投手子弹", 阵营, 行, new Vector3(x, 行, 0), 5, 40).gameObject.AddComponent<BAI_西瓜投手子弹>();
        bullet.Data_主属性 = bullet.GetComponent<Data_子弹主属性>();
        bullet.Data_主属性.判断_高度 = 高度;
        bullet.Data_主属性.移动_Y速度 = Y速度;
        bullet.音效_攻击.Add(new AudioClip { name = "西瓜落地" });
        return bullet;
    }

    //支点与飞剑
    public static BAI_繁花守卫子弹 繁花(Data_单位主属性 主人, float 范围)
    {
        BAI_繁花守卫子弹支点 pivot = new GameObject("支点").AddComponent<BAI_繁花守卫子弹支点>();
        pivot.transform.position = 主人.transform.position;
        pivot.Data_主属性 = 主人;
        // A new pivot has angle 0, so up is (0, 1, 0) and the blade starts 1.75 above its owner.
        // With the owner at (0, 20) that is (0, 21.75).
        Vector3 位置 = pivot.transform.position + pivot.transform.up * 1.75f;
        BAI_繁花守卫子弹 blade = 子弹("繁花守卫子弹", 主人.判断_阵营, 主人.判断_行, 位置, 8, 0).gameObject.AddComponent<BAI_繁花守卫子弹>();
        blade.Data_主属性 = blade.GetComponent<Data_子弹主属性>();
        blade.Data_主属性.判断_主人 = 主人;
        blade.Data_主属性.抗性_生命值 = 100;
        blade.Data_主属性.Data_Col.size = new Vector2(0.3f, 0.3f);
        blade.Data_目标 = pivot.transform;
        blade.音效_攻击.Add(new AudioClip { name = "飞剑命中" });
        //碰撞子物体
        GameObject child = 子物体("碰撞", blade.transform);
        // A side of 6 lets a unit box 0.8 wide count as overlapping while its centre is less than
        // 3.4 from the blade's on x. Seen from the blade's start, a unit at x −1.5 is inside and
        // one at 3.5 is just outside.
        child.AddComponent<BoxCollider2D>().size = new Vector2(范围, 范围);
        blade.Data_子弹碰撞 = child.AddComponent<Data_子弹碰撞主属性>();
        // Links the child to the blade's data, so its trigger fills the blade's 判断_当前目标集. Its
        // 判断_阵营 stays 0 until 输出_阵营_近战碰撞 sets it.
        blade.Data_子弹碰撞.Data_主属性 = blade.Data_主属性;
        return blade;
    }

    //效果标记, 子物体0为图像
    static GameObject 标记(string 名称)
    {
        GameObject obj = new GameObject(名称);
        // This is child 0. Callers read GetChild(0) as the marker's image.
        子物体("图像", obj.transform);
        return obj;
    }

    public static Buff_水壶效果 水壶(Data_单位主属性 单位)
    {
        Buff_水壶效果 buff = 标记("水壶效果").AddComponent<Buff_水壶效果>();
        buff.Data_主属性 = 单位;
        return buff;
    }

    public static Buff_绿化带效果 绿化带(Data_单位主属性 单位)
    {
        Buff_绿化带效果 buff = 标记("绿化带效果").AddComponent<Buff_绿化带效果>();
        buff.Data_主属性 = 单位;
        return buff;
    }
}
