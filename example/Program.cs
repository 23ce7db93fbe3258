/*
 * The start. Unity's scene would hold the manager, the units in their lanes, each bullet, the blade
 * on its pivot, the markers and a card-frame Image; this builds them from 预制体, runs the frame
 * loop of the stand-in and prints what each script did.
 */
using UnityEngine;
using UnityEngine.UI;

// Seeds the Random wrapper with 3, so every run draws the same sequence from Random.Range and
// prints the same results.
Random.InitState(3);
// Created first because its Awake sets GetManager, and each unit's Start uses GetManager to join
// its lane's list on the first frame.
预制体.管理器();

//运行至条件成立, 返回帧数
int 运行至(System.Func<bool> 条件)
{
    int frames = 0;
    // The condition is checked before each frame, so 0 means it already held. The loop stops at
    // 500 even if the condition never holds, so a missed hit returns 500 instead of hanging.
    while (!条件() && frames < 500)
    {
        EngineLoop.Frame();
        frames++;
    }
    return frames;
}
string 生命(Data_单位主属性 u) => $"{u.name} 生命 {u.抗性_生命值:F1} 防具 {u.抗性_防具_生命值:F1}";

Debug.Log("== 竹笋炮手子弹 ==");
// Lane n lies at y = n and camp 0 is the bullet's side. 友军, 邻行, 低矮 and 隐形 each differ from 敌人 in
// one way: camp, lane, collision type or the 隐形 flag.
Data_单位主属性 友军 = 预制体.单位("友军", 0, 1, 3);
Data_单位主属性 邻行 = 预制体.单位("二行敌人", 1, 2, 3.5f);
Data_单位主属性 低矮 = 预制体.单位("低矮敌人", 1, 1, 4);
低矮.判断_碰撞类型 = 单位_碰撞类型.低矮;
Data_单位主属性 隐形 = 预制体.单位("隐形敌人", 1, 1, 4.5f);
隐形.无法检测_隐形 = true;
Data_单位主属性 敌人 = 预制体.单位("敌人", 1, 1, 6, 100, 20);
BAI_竹笋炮手子弹 竹笋 = 预制体.竹笋(0, 1, 2);
// If the hit goes through 输出_伤害 with damage 30, 破甲比例 1 and this 0.5, then 15 goes straight to hit
// points and 15 wears the armour from 20 down to 5, giving 生命 85 防具 5.
竹笋.Data_主属性.攻击_防具穿透 = 0.5f;
Debug.Log("命中前 " + 生命(敌人));
int 帧 = 运行至(() => 竹笋.Data_主属性.抗性_生命值 <= 0);
Debug.Log($"第 {帧} 帧命中, 子弹生命 {竹笋.Data_主属性.抗性_生命值}; 命中后 {生命(敌人)}");
Debug.Log($"未命中: {生命(友军)}, {生命(邻行)}, {生命(低矮)}, {生命(隐形)}");
// == null becomes true only after the deferred Destroy has run at the end of a frame.
帧 = 运行至(() => 竹笋 == null);
Debug.Log($"zd_death 播放 {帧} 帧后 DEATH 事件销毁子弹: {竹笋 == null}");

Data_单位主属性 前方 = 预制体.单位("前方敌人", 1, 3, 4);
Data_单位主属性 目标 = 预制体.单位("当前目标", 1, 3, 8);
竹笋 = 预制体.竹笋(0, 3, 2);
// The target stands at x 8, behind 前方 at x 4, so flying through 前方 shows whether a unit other than
// the current target is struck.
竹笋.Data_主属性.判断_当前目标 = 目标;
运行至(() => 竹笋.transform.position.x >= 4);
Debug.Log($"穿过时只认当前目标: {生命(前方)}");
目标.抗性_生命值 = 0;
EngineLoop.Frame();
Debug.Log($"当前目标先死 -> 目标清空 {竹笋.Data_主属性.判断_当前目标 == null}, 重新判定命中 {生命(前方)}");

Debug.Log("== 豌豆射手子弹 ==");
Data_单位主属性 射手 = 预制体.单位("豌豆射手", 0, 5, 0);
射手.经验_经验获取 = 5;
Data_单位主属性 僵尸 = 预制体.单位("敌人", 1, 5, 3);
BAI_豌豆射手子弹 豌豆 = 预制体.豌豆(射手, 0.5f);
Debug.Log($"命中前 经验 {射手.经验_经验值}, {生命(僵尸)}");
运行至(() => 豌豆 == null);
Debug.Log($"命中后 经验 {射手.经验_经验值}, {生命(僵尸)}, 子弹已销毁 {豌豆 == null}");

Debug.Log("== 西瓜投手子弹 ==");
Data_单位主属性 直击 = 预制体.单位("直击敌人", 1, 11, 2.2f);
Data_单位主属性 下行 = 预制体.单位("十行敌人", 1, 10, 2.6f);
Data_单位主属性 上行 = 预制体.单位("十二行敌人", 1, 12, 3.2f);
Data_单位主属性 友方 = 预制体.单位("友军", 0, 11, 2.4f);
Data_单位主属性 远处 = 预制体.单位("远处敌人", 1, 11, 8);
BAI_西瓜投手子弹 西瓜 = 预制体.西瓜(0, 11, 0, 1.5f, 10);
运行至(() => 西瓜.Data_主属性.抗性_生命值 <= 0);
Debug.Log($"直击 x {西瓜.transform.position.x:F2} 高度 {西瓜.Data_主属性.判断_高度:F2}: {生命(直击)}, 晕厥 {直击.状态_晕厥}");
运行至(() => 西瓜 == null);
Debug.Log($"溅射: {生命(下行)}, {生命(上行)}; 未溅射: {生命(友方)}, {生命(远处)}; 子弹已销毁 {西瓜 == null}");

Debug.Log("== 繁花守卫子弹 与 支点 ==");
Data_单位主属性 守卫 = 预制体.单位("繁花守卫", 0, 20, 0);
守卫.攻击_伤害 = 20;
守卫.状态_修正_攻击伤害 = 1.5f;
BAI_繁花守卫子弹 飞剑 = 预制体.繁花(守卫, 6);
for (int i = 0; i < 3; i++)
{
    EngineLoop.Run(25);
    Debug.Log($"{飞剑.状态_子弹状态} 位置 {飞剑.transform.position} 距支点 {Vector3.Distance(飞剑.transform.position, 飞剑.Data_目标.position):F2}");
}
Data_单位主属性 弱敌 = 预制体.单位("弱敌", 1, 20, -1.5f);
弱敌.攻击_伤害 = 5;
Data_单位主属性 强敌 = 预制体.单位("强敌", 1, 20, 3.5f);
强敌.攻击_伤害 = 15;
运行至(() => 强敌.抗性_生命值 < 100);
Debug.Log($"{飞剑.状态_子弹状态} 位置 {飞剑.transform.position}: {生命(强敌)}, {生命(弱敌)}");
// Destroy is deferred, so the owner goes at the end of the next frame. The pivot's up is sampled
// after that frame and again one frame later.
Object.Destroy(守卫.gameObject);
EngineLoop.Frame();
Vector3 朝向 = 飞剑.Data_目标.up;
EngineLoop.Frame();
Debug.Log($"主人销毁: 飞剑生命 {飞剑.Data_主属性.抗性_生命值}, 支点静止 {Vector3.Distance(朝向, 飞剑.Data_目标.up) == 0}");
帧 = 运行至(() => 飞剑 == null);
Debug.Log($"{帧} 帧后 DEATH 事件销毁飞剑: {飞剑 == null}");

Debug.Log("== Buff_水壶效果 与 Buff_绿化带效果 ==");
Data_单位主属性 单位甲 = 预制体.单位("单位甲", 0, 30, 0);
单位甲.状态_水壶 = 3;
单位甲.状态_Buff_绿化带 = 3;
Buff_水壶效果 水壶 = 预制体.水壶(单位甲);
Buff_绿化带效果 绿化带 = 预制体.绿化带(单位甲);
for (int i = 0; i < 3; i++)
{
    单位甲.transform.position = 单位甲.transform.position + new Vector3(0.5f, 0, 0);
    EngineLoop.Frame();
    Debug.Log($"单位 {单位甲.transform.position} 水壶 {水壶.transform.position} 绿化带 {绿化带.transform.position}");
}
Debug.Log($"图像显示 {水壶.transform.GetChild(0).gameObject.activeSelf}");
PlayerPrefs.SetInt("设置_显示效果", 0);
EngineLoop.Frame();
Debug.Log($"设置_显示效果 = 0 -> 水壶图像 {水壶.transform.GetChild(0).gameObject.activeSelf}, 绿化带图像 {绿化带.transform.GetChild(0).gameObject.activeSelf}");
单位甲.状态_水壶 = 0;
EngineLoop.Frame();
Debug.Log($"状态_水壶 = 0 -> 水壶已销毁 {水壶 == null}, 绿化带已销毁 {绿化带 == null}");
单位甲.状态_Buff_绿化带 = 0;
EngineLoop.Frame();
Debug.Log($"状态_Buff_绿化带 = 0 -> 绿化带已销毁 {绿化带 == null}");
Data_单位主属性 单位乙 = 预制体.单位("单位乙", 0, 31, 0);
单位乙.状态_水壶 = 3;
水壶 = 预制体.水壶(单位乙);
EngineLoop.Frame();
// Here the unit itself is destroyed, not just its status zeroed. The two frames cover the deferred
// Destroy and one more frame in which the marker's unit reads as null.
Object.Destroy(单位乙.gameObject);
EngineLoop.Run(2);
Debug.Log($"单位乙销毁 -> 水壶已销毁 {水壶 == null}");

Debug.Log("== 卡牌框图像 ==");
Image 卡牌框 = new GameObject("卡牌框").AddComponent<Image>();
foreach (卡牌框类型 类型 in System.Enum.GetValues<卡牌框类型>())
{
    卡牌框图像.输出_图片(类型, 卡牌框);
    Debug.Log($"{类型} -> {卡牌框.sprite.name}");
}
