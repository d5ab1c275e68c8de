using Actions;
using UnityEngine;
using Xunit;

public class ActionsTests : GameTest
{
    [Fact]
    public void ActionManagerBringsActionsToTheirEndValuesOnTime()
    {
        Load("main_menu", 0.1f);
        var actor = new GameObject("Actor");
        var light = actor.AddComponent<Light>();
        light.intensity = 0.5f;
        var widget = actor.AddComponent<UIWidget>();
        var renderer = actor.AddComponent<SpriteRenderer>();
        renderer.material.color = new Color(0f, 0f, 0f, 1f);
        var manager = actor.AddComponent<ActionManager>();
        manager.RunAction(FloatAction.Create("alpha", widget, 0.4f, 1f, 0f));
        manager.RunAction(Vector3Action.Create("localScale", actor.transform, 0.4f, Vector3.one, new Vector3(3f, 3f, 3f)));
        manager.RunAction(TintTo.Create(0.4f, new Color(1f, 0f, 0f, 1f)));
        manager.RunAction(IlluminateBy.Create(0.4f, 2f));
        var other = new GameObject("Other");
        var otherRenderer = other.AddComponent<SpriteRenderer>();
        otherRenderer.material.color = new Color(0.2f, 0.2f, 0.2f, 1f);
        var calls = 0;
        var otherManager = other.AddComponent<ActionManager>();
        otherManager.RunAction(TintBy.Create(0.4f, new Color(0.5f, 0f, 0f, 0f)));
        otherManager.RunAction(Sequence.Create(Nop.Create(0.2f), LocalRotateTo.Create(0.2f, 90f), CallFunc.Create(() => calls++)));

        Do("wait 0.2");
        Assert.InRange(widget.alpha, 0.4f, 0.6f);
        Assert.InRange(actor.transform.localScale.y, 1.8f, 2.2f);
        Assert.InRange(renderer.material.color.r, 0.4f, 0.6f);
        Assert.InRange(light.intensity, 0.7f, 0.8f);
        Assert.InRange(otherRenderer.material.color.r, 0.4f, 0.5f);
        Assert.InRange(other.transform.localEulerAngles.z, 0f, 10f);
        Assert.Equal(0, calls);

        Do("wait 0.3");
        Assert.Equal(0f, widget.alpha);
        Assert.Equal(new Vector3(3f, 3f, 3f), actor.transform.localScale);
        Assert.Equal(new Color(1f, 0f, 0f, 1f), renderer.material.color);
        Assert.Equal(1f, light.intensity);
        Assert.Equal(0.7f, otherRenderer.material.color.r, 4);
        Assert.Equal(90f, other.transform.localEulerAngles.z);
        Assert.Equal(1, calls);
    }

    [Fact]
    public void RemoveAllActionByTypeRemovesOnlyThatExactType()
    {
        Load("main_menu", 0.1f);
        var manager = new GameObject("Manager").AddComponent<ActionManager>();
        var to = new GameObject("To").AddComponent<Light>();
        var by = new GameObject("By").AddComponent<Light>();
        manager.RunAction(IlluminateTo.Create(0.2f, 0f), to.gameObject);
        manager.RunAction(IlluminateBy.Create(0.2f, 3f), by.gameObject);
        manager.RemoveAllActionByType<IlluminateTo>();
        Do("wait 0.3");
        Assert.Equal((1f, 3f), (to.intensity, by.intensity));
    }
}
