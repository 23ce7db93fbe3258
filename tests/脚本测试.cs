/*
 * One test for each script, run through the project's classes as the start program joins them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds units and one script through 预制体, advances frames with EngineLoop or with 运行至
/// until a condition holds, then checks health, armor, status, position or destruction. Units the
/// test does not hurt are expected to stay at 100 health. Destroyed objects are checked with ==
/// null, which Unity's overloaded equality makes true once an object is destroyed.
/// </summary>
public class 脚本测试 : 场景
{
    [Fact]
    public void 竹笋炮手子弹_越过友军命中敌人_DEATH后销毁()
    {
        Data_单位主属性 友军 = 预制体.单位("友军", 0, 1, 3);
        // The enemy has 20 armor; a 30-point hit is expected to empty it and take the other 10
        // from health, leaving 0 and 90.
        Data_单位主属性 敌人 = 预制体.单位("敌人", 1, 1, 5, 100, 20);
        BAI_竹笋炮手子弹 子弹 = 预制体.竹笋(0, 1, 2);
        运行至(() => 子弹.Data_主属性.状态_命中);
        Assert.Equal(100, 友军.抗性_生命值);
        Assert.Equal(0, 敌人.抗性_防具_生命值);
        Assert.Equal(90, 敌人.抗性_生命值);
        // The bullet still exists after setting its hit flag and is destroyed on a later frame.
        Assert.True(子弹 != null);
        运行至(() => 子弹 == null);
    }

    [Fact]
    public void 豌豆射手子弹_命中后主人获得经验()
    {
        Data_单位主属性 射手 = 预制体.单位("射手", 0, 1, 0);
        // The expected 经验_经验值 of 5 is this 经验_经验获取, gained once the bullet hits.
        射手.经验_经验获取 = 5;
        Data_单位主属性 敌人 = 预制体.单位("敌人", 1, 1, 3);
        BAI_豌豆射手子弹 子弹 = 预制体.豌豆(射手, 0.5f);
        运行至(() => 子弹 == null);
        Assert.Equal(80, 敌人.抗性_生命值);
        Assert.Equal(5, 射手.经验_经验值);
    }

    [Fact]
    public void 西瓜投手子弹_直击晕厥_溅射邻行_远处不受()
    {
        Data_单位主属性 直击 = 预制体.单位("直击", 1, 1, 2.2f);
        // With 体型 0.5 the direct target can be stunned, ending at 60 health and 状态_晕厥 4; the row-2
        // unit takes 12 splash and the unit at x 8 takes nothing.
        直击.判断_体型 = 0.5f;
        Data_单位主属性 邻行 = 预制体.单位("邻行", 1, 2, 2.6f);
        Data_单位主属性 远处 = 预制体.单位("远处", 1, 1, 8);
        BAI_西瓜投手子弹 子弹 = 预制体.西瓜(0, 1, 0, 1.5f, 10);
        运行至(() => 子弹 == null);
        Assert.Equal(60, 直击.抗性_生命值);
        Assert.Equal(4, 直击.状态_晕厥);
        Assert.Equal(88, 邻行.抗性_生命值);
        Assert.Equal(100, 远处.抗性_生命值);
    }

    [Fact]
    public void 繁花守卫子弹_环绕_追击强敌_主人销毁后销毁()
    {
        Data_单位主属性 守卫 = 预制体.单位("守卫", 0, 1, 0);
        守卫.攻击_伤害 = 20;
        BAI_繁花守卫子弹 飞剑 = 预制体.繁花(守卫, 6);
        EngineLoop.Run(60);
        Assert.Equal(BAI_繁花守卫子弹.繁花守卫子弹状态.环绕, 飞剑.状态_子弹状态);
        Assert.Equal(1.75f, Vector3.Distance(飞剑.transform.position, 飞剑.Data_目标.position), 2);
        Data_单位主属性 弱敌 = 预制体.单位("弱敌", 1, 1, -1.5f);
        弱敌.攻击_伤害 = 5;
        Data_单位主属性 强敌 = 预制体.单位("强敌", 1, 1, 2.5f);
        强敌.攻击_伤害 = 15;
        // The weak enemy is nearer, yet the strong one is hit, and it loses the guard's 攻击_伤害 of
        // 20.
        运行至(() => 强敌.抗性_生命值 < 100);
        Assert.Equal(80, 强敌.抗性_生命值);
        Assert.Equal(100, 弱敌.抗性_生命值);
        Object.Destroy(守卫.gameObject);
        运行至(() => 飞剑 == null);
    }

    [Fact]
    public void 繁花守卫子弹支点_随单位朝向旋转_无单位静止()
    {
        BAI_繁花守卫子弹支点 支点 = new GameObject("支点").AddComponent<BAI_繁花守卫子弹支点>();
        支点.Data_主属性 = 预制体.单位("守卫", 0, 1, 0);
        支点.Data_主属性.移动_前进方向 = -1;
        EngineLoop.Run(50);
        Assert.Equal(-0.985f, 支点.transform.up.x, 3);
        // With no unit the pivot keeps its last rotation, so up.x stays at -0.985.
        支点.Data_主属性 = null;
        EngineLoop.Run(10);
        Assert.Equal(-0.985f, 支点.transform.up.x, 3);
    }

    [Fact]
    public void 水壶效果_跟随_隐藏_状态归零销毁()
    {
        Data_单位主属性 单位 = 预制体.单位("单位", 0, 1, 0);
        单位.状态_水壶 = 1;
        Buff_水壶效果 效果 = 预制体.水壶(单位);
        单位.transform.position = new Vector3(2, 1, 0);
        // A 设置_显示效果 of 0 hides the first child while the effect still follows the unit.
        PlayerPrefs.SetInt("设置_显示效果", 0);
        EngineLoop.Frame();
        Assert.Equal(2, 效果.transform.position.x);
        Assert.False(效果.transform.GetChild(0).gameObject.activeSelf);
        单位.状态_水壶 = 0;
        EngineLoop.Frame();
        Assert.True(效果 == null);
    }

    [Fact]
    public void 绿化带效果_跟随_状态归零销毁()
    {
        Data_单位主属性 单位 = 预制体.单位("单位", 0, 1, 0);
        单位.状态_Buff_绿化带 = 1;
        Buff_绿化带效果 效果 = 预制体.绿化带(单位);
        单位.transform.position = new Vector3(2, 1, 0);
        EngineLoop.Frame();
        Assert.Equal(2, 效果.transform.position.x);
        Assert.True(效果.transform.GetChild(0).gameObject.activeSelf);
        单位.状态_Buff_绿化带 = 0;
        EngineLoop.Frame();
        Assert.True(效果 == null);
    }

    [Fact]
    public void 卡牌框图像_各类型取对应图片()
    {
        Image 图像 = new GameObject("卡牌框").AddComponent<Image>();
        卡牌框图像.输出_图片(卡牌框类型.初始, 图像);
        Assert.Equal("卡槽_14", 图像.sprite.name);
        卡牌框图像.输出_图片(卡牌框类型.植物, 图像);
        Assert.Equal("卡槽_05", 图像.sprite.name);
        卡牌框图像.输出_图片(卡牌框类型.升级, 图像);
        Assert.Equal("卡槽_07", 图像.sprite.name);
        卡牌框图像.输出_图片(卡牌框类型.技能, 图像);
        Assert.Equal("卡槽_11", 图像.sprite.name);
        卡牌框图像.输出_图片(卡牌框类型.装备, 图像);
        Assert.Equal("卡槽_12", 图像.sprite.name);
    }
}
