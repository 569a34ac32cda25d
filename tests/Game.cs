using UnityEngine;
using Xunit;

// One engine world per process: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    /// <summary>A new player: nothing saved, the title loaded, then LEVEL if given.</summary>
    public static void Start(string level = null)
    {
        PlayerPrefs.DeleteAll();
        Host.Boot();
        if (level != null) World.Load(level);
    }

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
