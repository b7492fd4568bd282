using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HungerTests
{
    [Fact]
    public void HealthBarLosesAPointEachHungerInterval()
    {
        HealthBar bar = null;
        GameObject fields = null;
        SceneManager.Register(9, () =>
        {
            fields = new GameObject("Fields");
            for (int i = 0; i < 10; i++)
                new GameObject("Field", typeof(Image)).transform.parent = fields.transform;
            bar = new GameObject("Bar").AddComponent<HealthBar>();
            bar.hungerInterval = 1;
            typeof(HealthBar).GetField("barFieldsParent", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(bar, fields);
        });
        SceneManager.LoadScene(9);
        for (int i = 0; i < 60; i++)
            Engine.Step(0.02f);
        Assert.Equal(9, fields.GetComponentsInChildren<Image>(false).Length);
    }
}
