/*
 * Each test starts in an empty scene with a fresh manager, as the start program does; the stand-in
 * engine is static, so tests run one at a time.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class 场景
{
    protected 场景()
    {
        EngineLoop.Clear();
        PlayerPrefs.SetInt("设置_显示效果", 1);
        Random.InitState(1);
        预制体.管理器();
    }

    //运行至条件成立
    protected static void 运行至(System.Func<bool> 条件)
    {
        for (int i = 0; i < 300 && !条件(); i++)
        {
            EngineLoop.Frame();
        }
        Assert.True(条件());
    }
}
