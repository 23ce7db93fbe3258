/*
 * The project's enums: the damage and ammunition kinds passed to 输出_伤害, a unit's collision type,
 * and the card-frame kinds that 卡牌框图像 draws.
 */

//伤害属性
public enum 伤害_属性类型
{
    物理,
    魔法
}

//弹药类型
public enum 伤害_弹药类型
{
    射击,
    爆炸
}

//碰撞类型
public enum 单位_碰撞类型
{
    空地,
    低空,
    低矮
}

//卡牌框
public enum 卡牌框类型
{
    初始,
    植物,
    升级,
    技能,
    装备
}
