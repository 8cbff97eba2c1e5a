/*
 * Checks the spawner's reuse of copies. Spawn is expected to hand back a deactivated copy of the
 * same prefab when it holds one, moved to the requested position and active again, and otherwise
 * to build a new copy. Spawner.Destroy only deactivates a copy, while a copy that Unity really
 * destroys must be skipped from then on.
 */
using UnityEngine;
using Xunit;

public class SpawnerTests
{
    [Fact]
    public void AnInactiveCopyIsReusedElseANewOneIsMade()
    {
        EngineHost.Reset();
        GameObject prefab = EngineHost.Prefab("Effect");

        GameObject first = Spawner.Spawn(prefab, Vector3.zero, Quaternion.identity);
        GameObject second = Spawner.Spawn(prefab, Vector3.zero, Quaternion.identity);
        Assert.NotSame(first, second);
        Assert.NotSame(prefab, first);

        Spawner.Destroy(first);
        Assert.False(first.activeSelf);
        GameObject reused = Spawner.Spawn(prefab, new Vector3(1, 2, 3), Quaternion.identity);
        Assert.Same(first, reused);
        Assert.True(reused.activeSelf);
        Assert.Equal(new Vector3(1, 2, 3), reused.transform.position);
    }

    [Fact]
    public void DestroyedCopiesAreDropped()
    {
        EngineHost.Reset();
        GameObject prefab = EngineHost.Prefab("Smoke");
        GameObject gone = Spawner.Spawn(prefab, Vector3.zero, Quaternion.identity);
        GameObject kept = Spawner.Spawn(prefab, Vector3.zero, Quaternion.identity);
        Spawner.Destroy(gone);
        Spawner.Destroy(kept);
        // After this engine destroy, gone compares equal to null under Unity's equality; the next
        // Spawn must pass over it and return kept.
        UnityEngine.Object.Destroy(gone);

        Assert.Same(kept, Spawner.Spawn(prefab, Vector3.zero, Quaternion.identity));
        // No inactive copy is left now, so this Spawn has to build a new object distinct from both
        // earlier ones.
        GameObject made = Spawner.Spawn(prefab, Vector3.zero, Quaternion.identity);
        Assert.True(made != null && made != gone && made != kept);
    }
}
