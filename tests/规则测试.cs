/*
 * The rules the scripts rest on: the bullets' target rules, the blade's choice and its collision child,
 * the melon's direct hit, stun and splash, 输出_伤害, the swept collider and the markers' end.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Each test isolates one rule by placing units that differ in a single value, running frames, and
/// comparing exact health, armor, stun, collider or target values. The helpers serve the blade
/// tests: 敌人 builds an enemy with given damage and size, and 选择 hands a target set to a fresh blade
/// and returns its pick.
/// </summary>
public class 规则测试 : 场景
{
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void 直射目标_略过友军死亡无法检测低矮与他行_命中低空敌人(bool 豌豆)
    {
        Data_单位主属性[] 略过 =
        {
            预制体.单位("友军", 0, 1, 3), 预制体.单位("死亡", 1, 1, 3.5f, 0), 预制体.单位("真实", 1, 1, 4),
            预制体.单位("隐形", 1, 1, 4.5f), 预制体.单位("远程", 1, 1, 5), 预制体.单位("子弹", 1, 1, 5.5f),
            预制体.单位("低矮", 1, 1, 6), 预制体.单位("他行", 1, 2, 6.5f)
        };
        // Every unit in 略过 is meant to be passed by both bullet kinds; only the 低空 unit behind
        // them is hit, and the dead one stays at 0.
        略过[2].无法检测_真实 = 略过[3].无法检测_隐形 = 略过[4].无法检测_远程 = 略过[5].无法检测_子弹 = true;
        略过[6].判断_碰撞类型 = 单位_碰撞类型.低矮;
        Data_单位主属性 低空 = 预制体.单位("低空", 1, 1, 7);
        低空.判断_碰撞类型 = 单位_碰撞类型.低空;
        Data_子弹主属性 子弹 = 豌豆 ? 预制体.豌豆(略过[0], 2).Data_主属性 : 预制体.竹笋(0, 1, 2).Data_主属性;
        运行至(() => 子弹.状态_命中);
        Assert.True(低空.抗性_生命值 < 100);
        Assert.All(略过, u => Assert.Equal(u.name == "死亡" ? 0 : 100, u.抗性_生命值));
    }

    [Fact]
    public void 竹笋当前目标_只认该单位_失效后清空并重新判定重叠()
    {
        Data_单位主属性 前方 = 预制体.单位("前方", 1, 1, 4);
        Data_单位主属性 目标 = 预制体.单位("目标", 1, 1, 8);
        BAI_竹笋炮手子弹 子弹 = 预制体.竹笋(0, 1, 2);
        // Pinned to the far unit, the bullet passes the enemy at x 4; once the pinned target dies,
        // the next frame clears it and the overlapping enemy at x 4 takes 30.
        子弹.Data_主属性.判断_当前目标 = 目标;
        运行至(() => 子弹.transform.position.x >= 4);
        Assert.Equal(100, 前方.抗性_生命值);
        目标.抗性_生命值 = 0;
        EngineLoop.Frame();
        Assert.True(子弹.Data_主属性.判断_当前目标 == null);
        Assert.Equal(70, 前方.抗性_生命值);
    }

    //飞剑在 (0, 2.75); 目标集由测试直接给出
    Data_单位主属性 选择(params Data_单位主属性[] 目标集)
    {
        BAI_繁花守卫子弹 飞剑 = 预制体.繁花(预制体.单位("守卫", 0, 1, 0), 0.01f);
        EngineLoop.Frame();
        飞剑.Data_主属性.判断_当前目标集.AddRange(目标集);
        EngineLoop.Frame();
        return 飞剑.Data_主属性.判断_当前目标;
    }

    Data_单位主属性 敌人(string 名称, float x, float 伤害, float 尺寸 = 1)
    {
        Data_单位主属性 data = 预制体.单位(名称, 1, 5, x);
        data.攻击_伤害 = 伤害;
        data.属性_尺寸 = 尺寸;
        return data;
    }

    [Fact]
    public void 飞剑选择_伤害高者_同伤害取扣除碰撞范围后严格更近者_尸体不选()
    {
        Data_单位主属性 强 = 敌人("强", 3, 15);
        Assert.Equal(强, 选择(强, 敌人("弱", 2, 5)));
        EngineLoop.Clear();
        预制体.管理器();
        // At equal damage the size-6 unit at x 4 beats the size-1 unit at x 2 once collision
        // ranges are taken off; x 3 and x -3 tie and the first stays chosen; a corpse is skipped
        // despite 20 damage.
        Data_单位主属性 大 = 敌人("大", 4, 10, 6);
        Assert.Equal(大, 选择(敌人("近", 2, 10), 大));
        EngineLoop.Clear();
        预制体.管理器();
        Data_单位主属性 先 = 敌人("先", 3, 10);
        Assert.Equal(先, 选择(先, 敌人("等距", -3, 10)));
        EngineLoop.Clear();
        预制体.管理器();
        Data_单位主属性 尸体 = 敌人("尸体", 3, 20);
        尸体.抗性_生命值_尸体 = 100;
        Data_单位主属性 活 = 敌人("活", 2, 5);
        Assert.Equal(活, 选择(尸体, 活));
    }

    [Fact]
    public void 飞剑碰撞子物体_只收他阵营_离开即移除()
    {
        BAI_繁花守卫子弹 飞剑 = 预制体.繁花(预制体.单位("守卫", 0, 1, 0), 6);
        Data_单位主属性 友军 = 预制体.单位("友军", 0, 2, 1);
        Data_单位主属性 敌人 = 预制体.单位("敌人", 1, 2, -1);
        EngineLoop.Frame();
        // The same-row friendly unit never enters the set; moving the enemy to x 50 removes it one
        // frame later.
        Assert.Equal(new[] { 敌人 }, 飞剑.Data_主属性.判断_当前目标集);
        敌人.transform.position = new Vector3(50, 2, 0);
        EngineLoop.Frame();
        Assert.Empty(飞剑.Data_主属性.判断_当前目标集);
    }

    [Fact]
    public void 西瓜直击_需高度重叠_可击低矮()
    {
        Data_单位主属性 高空 = 预制体.单位("高空", 1, 1, 1);
        高空.判断_高度 = 3;
        高空.判断_身高 = 4;
        Data_单位主属性 低矮 = 预制体.单位("低矮", 1, 1, 2.4f);
        低矮.判断_碰撞类型 = 单位_碰撞类型.低矮;
        BAI_西瓜投手子弹 子弹 = 预制体.西瓜(0, 1, 0, 1.5f, 10);
        运行至(() => 子弹.Data_主属性.状态_命中);
        Assert.Equal(低矮, 子弹.Data_主属性.判断_当前目标);
        Assert.Equal(60, 低矮.抗性_生命值);
    }

    [Fact]
    public void 西瓜晕厥_体型大于2或头部保护有防具则无()
    {
        Data_单位主属性[] 目标 = { 预制体.单位("大体型", 1, 1, 2.2f), 预制体.单位("有防具", 1, 5, 2.2f, 100, 100), 预制体.单位("防具已破", 1, 9, 2.2f) };
        目标[0].判断_体型 = 3;
        目标[1].判断_体型 = 目标[2].判断_体型 = 0.5f;
        目标[1].抗性_防具_头部保护 = 目标[2].抗性_防具_头部保护 = true;
        BAI_西瓜投手子弹[] 子弹 = { 预制体.西瓜(0, 1, 0, 1.5f, 10), 预制体.西瓜(0, 5, 0, 1.5f, 10), 预制体.西瓜(0, 9, 0, 1.5f, 10) };
        运行至(() => 子弹[0] == null && 子弹[1] == null && 子弹[2] == null);
        Assert.Equal(new float[] { 0, 0, 4 }, new[] { 目标[0].状态_晕厥, 目标[1].状态_晕厥, 目标[2].状态_晕厥 });
    }

    [Fact]
    public void 西瓜溅射_上下一行_距离2扣除碰撞范围乘尺寸_略过直击目标与无单位行()
    {
        Data_单位主属性 直击 = 预制体.单位("直击", 1, 1, 0.5f);
        Data_单位主属性 边界 = 预制体.单位("边界", 1, 2, 2.8f);
        边界.属性_尺寸 = 2;
        Data_单位主属性 超出 = 预制体.单位("超出", 1, 1, 2.5f);
        Data_单位主属性 隔行 = 预制体.单位("隔行", 1, 3, 0);
        EngineLoop.Frame();
        BAI_西瓜投手子弹 子弹 = 预制体.西瓜(0, 1, 0, 0, 0);
        // With the melon's health at 0 and its target preset to the unit at x 0.5, only the size-2
        // unit at x 2.8 in row 2 takes 12 splash; the others stay at 100.
        子弹.Data_主属性.抗性_生命值 = 0;
        子弹.Data_主属性.判断_当前目标 = 直击;
        运行至(() => 子弹 == null);
        Assert.Equal(new float[] { 100, 88, 100, 100 }, new[] { 直击.抗性_生命值, 边界.抗性_生命值, 超出.抗性_生命值, 隔行.抗性_生命值 });
    }

    [Fact]
    public void 输出伤害_防具先于生命_穿透_破甲比例_击退方向()
    {
        Data_单位主属性 u = 预制体.单位("单位", 1, 1, 0, 100, 20);
        // At armor ratio 1 the 20 armor absorbs 20 of the 30 and health loses 10; knockback 0.5 in
        // direction -1 moves the unit to x -0.5.
        输出.输出_伤害(u.gameObject, null, 30, 0, 0.5f, -1, 伤害_属性类型.物理, 伤害_弹药类型.射击, 1, 0);
        Assert.Equal((90f, 0f, -0.5f), (u.抗性_生命值, u.抗性_防具_生命值, u.transform.position.x));
        u = 预制体.单位("单位", 1, 1, 0, 100, 20);
        // A last argument of 0.5 lets half of the 30 skip armor: 15 goes to health and 15 to
        // armor.
        输出.输出_伤害(u.gameObject, null, 30, 0, 0, 1, 伤害_属性类型.物理, 伤害_弹药类型.射击, 1, 0.5f);
        Assert.Equal((85f, 5f), (u.抗性_生命值, u.抗性_防具_生命值));
        u = 预制体.单位("单位", 1, 1, 0, 100, 20);
        // A ratio of 0.5 charges armor half the damage, so 30 costs it 15; the next hit spends 10
        // clearing the last 5 armor and the other 20 reaches health.
        输出.输出_伤害(u.gameObject, null, 30, 0, 0, 1, 伤害_属性类型.物理, 伤害_弹药类型.射击, 0.5f, 0);
        Assert.Equal((100f, 5f), (u.抗性_生命值, u.抗性_防具_生命值));
        输出.输出_伤害(u.gameObject, null, 30, 0, 0, 1, 伤害_属性类型.物理, 伤害_弹药类型.射击, 0.5f, 0);
        Assert.Equal((80f, 0f), (u.抗性_生命值, u.抗性_防具_生命值));
    }

    [Fact]
    public void 扫掠碰撞箱_宽为一步位移加厚度_中心后移半步()
    {
        BAI_竹笋炮手子弹 子弹 = 预制体.竹笋(0, 1, 5);
        EngineLoop.Frame();
        // Width 0.3 and offset -0.1 fit a step of 0.2 and a thickness of 0.1: 0.2 plus 0.1 wide,
        // centered half a step back.
        Assert.Equal(0.3f, 子弹.Data_主属性.Data_Col.size.x, 4);
        Assert.Equal(-0.1f, 子弹.Data_主属性.Data_Col.offset.x, 4);
    }

    [Fact]
    public void 效果标记_单位销毁后随之销毁()
    {
        Data_单位主属性 单位 = 预制体.单位("单位", 0, 1, 0);
        单位.状态_水壶 = 单位.状态_Buff_绿化带 = 1;
        Buff_水壶效果 水壶 = 预制体.水壶(单位);
        Buff_绿化带效果 绿化带 = 预制体.绿化带(单位);
        EngineLoop.Frame();
        Object.Destroy(单位.gameObject);
        EngineLoop.Run(2);
        Assert.True(水壶 == null && 绿化带 == null);
    }
}
