/*
 * Checks that the transition guard components make StateManager.ChangeState return null for a
 * change they do not allow and leave currentStateName unchanged. Build gives a root the manager
 * and three child objects named A, B and C; each test then attaches one guard and walks through
 * allowed and rejected changes.
 */
using UnityEngine;
using Xunit;

public class TransitionRuleTests : TestBase
{
    static StateManager Build(GameObject root)
    {
        var manager = root.AddComponent<StateManager>();
        foreach (var name in new[] { "A", "B", "C" })
            new GameObject(name).transform.parent = root.transform;
        return manager;
    }

    [Fact]
    public void OneToOneAllowsOnlyListedPairsAfterTheFirstState()
    {
        var root = new GameObject("States");
        // Keeping the root inactive defers the components' Awake and OnEnable until the guard's
        // fields are filled in.
        root.SetActive(false);
        var manager = Build(root);
        var guard = root.AddComponent<OneToOneTransitions>();
        guard.stateManager = manager;
        guard.transitions = new[] { new OneToOneTransitions.Transition { from = "A", to = "B" } };
        root.SetActive(true);
        // The first change is accepted even though no pair starts from an empty state.
        Assert.NotNull(manager.ChangeState("A"));
        // From A, only B is listed, so C is rejected and A stays current.
        Assert.Null(manager.ChangeState("C"));
        Assert.Equal("A", manager.currentStateName);
        Assert.NotNull(manager.ChangeState("B"));
        // Pairs are one-way: A to B does not allow B back to A.
        Assert.Null(manager.ChangeState("A"));
        Assert.Equal("B", manager.currentStateName);
    }

    [Fact]
    public void OneToManyGuardsOnlyItsOwnState()
    {
        var root = new GameObject("States");
        var manager = Build(root);
        var a = root.transform.Find("A").gameObject;
        a.SetActive(false);
        var guard = a.AddComponent<OneToManyTransitions>();
        guard.stateManager = manager;
        guard.from = "A";
        guard.to = new[] { "B" };
        a.SetActive(true);
        manager.ChangeState("A");
        Assert.Null(manager.ChangeState("C"));
        // A rejected change leaves state A's object active.
        Assert.True(a.activeSelf);
        Assert.NotNull(manager.ChangeState("B"));
        // Once B is current, the guard on A no longer restricts anything, so B to C and C to A
        // both pass.
        Assert.NotNull(manager.ChangeState("C"));
        Assert.NotNull(manager.ChangeState("A"));
    }
}
