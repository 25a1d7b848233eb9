using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Looks into the scene the example built, without adding anything to it.</summary>
static class Scene
{
    public static GameObject Get(string name) => Engine.Live().First(g => g.name == name);

    public static T Part<T>(string name) where T : Component
    {
        Get(name).TryGetComponent(out T part);
        return part;
    }

    public static bool Shown(string name) => Get(name).activeInHierarchy && Part<SpriteRenderer>(name).enabled;

    public static float Fill(string name) => Part<Image>(name).fillAmount;

    public static void At(float x, float y, string name)
    {
        var p = Get(name).transform.position;
        Assert.Equal(x, p.x, 2);
        Assert.Equal(y, p.y, 2);
    }
}
