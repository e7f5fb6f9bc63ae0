/*
 * Checks the event dispatcher and the delayed timer directly, each in a fresh load. Events reach a
 * listener only when both the name and the argument types match, and a removed listener hears
 * nothing from later triggers. The timer test advances simulated time in steps and counts calls in
 * a static field, which starts at zero in each fresh load.
 */
using System;
using System.IO;
using EventUtil;
using UnityEngine;
using UnityStandIn;
using Xunit;

/// <summary>The framework rules the game rests on: events and the delayed call.</summary>
public class FrameworkTests
{
    /// <summary>
    /// An empty component that serves as the timer's owner, so destroying its object can cancel a
    /// pending call.
    /// </summary>
    class Owner : MonoBehaviour { }

    static int calls;

    [Fact]
    public void EventReachesOnlyListenersOfItsNameAndArgumentTypes() => Isolated.Run(() =>
    {
        string heard = "";
        Action plain = () => heard += "plain ";
        Action<int> withInt = n => heard += "int" + n + " ";
        EventDispatcher.AddEventListener("Changed", plain);
        EventDispatcher.AddEventListener<int>("Changed", withInt);
        EventDispatcher.AddEventListener("Other", () => heard += "other ");

        EventDispatcher.TriggerEvent("Changed");
        EventDispatcher.TriggerEvent<int>("Changed", 7);
        // A string argument matches neither listener registered under this name, so it adds
        // nothing to the record.
        EventDispatcher.TriggerEvent<string>("Changed", "no listener of this type");
        Assert.Equal("plain int7 ", heard);

        EventDispatcher.RemoveEventListener("Changed", plain);
        EventDispatcher.RemoveEventListener<int>("Changed", withInt);
        EventDispatcher.TriggerEvent("Changed");
        EventDispatcher.TriggerEvent<int>("Changed", 8);
        Assert.Equal("plain int7 ", heard);
    });

    [Fact]
    public void TimerFiresOnceAtItsTimeAndNotAfterItsOwnerIsDestroyed() => Isolated.Run(() =>
    {
        Player.Boot(TestData.NewFolder(), TestData.Resources);
        Owner owner = new GameObject("owner").AddComponent<Owner>();
        // A 0.5 s timer: no call at 0.4 s, one call at 0.6 s, and still one at 1.6 s, so it fires
        // exactly once.
        Timer.Schedule(owner, 0.5f, () => calls++);
        Player.RunSeconds(0.4f);
        Assert.Equal(0, calls);
        Player.RunSeconds(0.2f);
        Assert.Equal(1, calls);
        Player.RunSeconds(1f);
        Assert.Equal(1, calls);

        Timer.Schedule(owner, 0.5f, () => calls++);
        // Destroying the owner before the second timer is due must drop that call, leaving the
        // count at 1.
        UnityEngine.Object.Destroy(owner.gameObject);
        Player.RunSeconds(1f);
        Assert.Equal(1, calls);
    });
}
