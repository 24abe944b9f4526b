using UnityEngine;
using Xunit;

// The engine's world is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test begins from an empty world with the example's scene built, before its first frame.
/// </summary>
public abstract class SceneTest {
    protected SceneTest() {
        Engine.Clear();
        Scene.Build();
    }

    protected static T Find<T>(string name_) {
        return GameObject.Find(name_).GetComponent<T>();
    }
}
