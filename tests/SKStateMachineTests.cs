/*
 * Checks the generic state machine with two logging states whose shared context is a list.
 * Changing state ends the old state before beginning the new one, each state type keeps one
 * instance, and an update reasons before it updates.
 */
using System.Collections.Generic;
using Xunit;

public class SKStateMachineTests
{
    private class Logged : SKState<List<string>>
    {
        private string Name { get { return GetType().Name; } }
        public override void begin() { _context.Add(Name + ".begin"); }
        public override void reason() { _context.Add(Name + ".reason"); }
        public override void update(float deltaTime) { _context.Add(Name + ".update"); }
        public override void end() { _context.Add(Name + ".end"); }
    }

    private class A : Logged { }

    private class B : Logged { }

    [Fact]
    public void ChangeEndsTheOldBeginsTheNewAndKeepsOneInstanceAType()
    {
        var log = new List<string>();
        var first = new A();
        var machine = new SKStateMachine<List<string>>(log, first);

        // changeState<A> hands back the very instance given to the constructor, which also began
        // it, so states are reused by type.
        B b = machine.changeState<B>();
        Assert.Same(first, machine.changeState<A>());
        Assert.Same(b, machine.changeState<B>());
        Assert.Same(b, machine.currentState);

        Assert.Equal(new[] { "A.begin", "A.end", "B.begin", "B.end", "A.begin", "A.end", "B.begin" }, log);
    }

    [Fact]
    public void UpdateReasonsBeforeUpdating()
    {
        var log = new List<string>();
        var machine = new SKStateMachine<List<string>>(log, new A());
        // Clears the begin logged by the constructor so only what update adds remains.
        log.Clear();

        machine.update(0.1f);

        Assert.Equal(new[] { "A.reason", "A.update" }, log);
    }
}
