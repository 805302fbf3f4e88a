/*
 * Checks the bench working state in two ways. One test drives the example process through a key
 * script and reads its printed snapshots. The others build the bench screen in this process,
 * around a probe state that counts HandleInput calls and exposes SetSelected, so that input gating
 * and selection can be checked directly.
 */
using UnityEngine;
using Xunit;

public class BenchTests
{
    /// <summary>
    /// Each HandleInput call adds one to m_handled, and Pick reaches the protected SetSelected so a
    /// test can select without clicking.
    /// </summary>
    private class ProbeState : WorkingOnComputerStateBase
    {
        public int m_handled;

        public ProbeState(Case caseC, Camera camera) : base(caseC, camera)
        {
        }

        protected override void HandleInput() => m_handled++;

        public void Pick(ISelectable selectable) => SetSelected(selectable);
    }

    [Fact]
    public void WorkingAtTheBenchFromItsStart()
    {
        // In this run each J press moves the cursor by (100, 40): from (400, 300) to (500, 340),
        // then to (600, 380).
        string run = ExampleRun.Run("bench", "P", "J", "Mouse1", "P", "J");
        Assert.Contains("== after entering the state\nplayer at (0.00, -10.00, 0.00); working-on-PC panel shown; power off; cursor visible at (400.00, 300.00, 0.00); job status hidden; tutorial 'Press P to power the computer'", run);
        Assert.Contains("== after pressing P\nplayer at (0.00, -10.00, 0.00); working-on-PC panel shown; power on;", run);
        Assert.Contains("== after pressing J\nplayer at (0.00, -10.00, 0.00); working-on-PC panel shown; power on; cursor visible at (500.00, 340.00, 0.00); job status shown;", run);
        Assert.Contains("== after pressing Mouse1\nplayer at (0.00, -10.00, 0.00); working-on-PC panel shown; power on; cursor visible at (500.00, 340.00, 0.00);", run);
        Assert.Contains("== after pressing P\nplayer at (0.00, -10.00, 0.00); working-on-PC panel shown; power off;", run);
        Assert.Contains("cursor visible at (600.00, 380.00, 0.00); job status hidden;", run);
        Assert.Contains("== after leaving the state\nplayer at (2.00, 0.00, 3.00) (teleported); working-on-PC panel hidden;", run);
        // With no motherboard, pressing P leaves the power off.
        Assert.Contains("== after pressing P\nplayer at (0.00, -10.00, 0.00); working-on-PC panel shown; power off;", ExampleRun.Run("bench", "P", "--no-motherboard"));
    }

    [Fact]
    public void ADragHidesTheCursorAndItsReleaseFrameIsNotInput()
    {
        Program.Boot();
        BenchScreen s = BenchScreen.Build(true);
        var state = new ProbeState(s.m_case, s.m_camera);
        GameController.Get().SetState(state);
        Program.Frames();
        // This baseline is taken after a settled frame, so later counts include only frames from
        // the drag on.
        int handled = state.m_handled;
        Input.Press(KeyCode.Mouse2);
        Program.Frames();
        Assert.False(Cursor.visible);
        Input.Release(KeyCode.Mouse2);
        Program.Frames();
        Assert.True(Cursor.visible);
        // The frame on which Mouse2 is released shows the cursor again but does not reach
        // HandleInput.
        Assert.Equal(handled, state.m_handled);
        Program.Frames();
        // Only the frame after the release is handled as input again.
        Assert.Equal(handled + 1, state.m_handled);
        // Clearing the state stops the shared controller from keeping the probe for later tests.
        GameController.Get().SetState(null);
    }

    [Fact]
    public void SelectionResetsTheOthersAndSkipsASlotThatCannotTakeTheItem()
    {
        Program.Boot();
        BenchScreen s = BenchScreen.Build(true);
        var state = new ProbeState(s.m_case, s.m_camera);
        state.Pick(s.m_cable);
        Assert.True(s.m_cable.m_end.m_selected);
        Assert.Equal("Connect", ToolTips.s_text);
        // The slot cannot take a CPU, so the pick below clears both selections and the tooltip.
        s.m_workshop.PlayerController.m_heldPart = "cpu_quad".GetPart();
        state.Pick(s.m_slot);
        Assert.False(s.m_cable.m_end.m_selected || s.m_slot.m_selected);
        Assert.Null(ToolTips.s_text);
        // RAM fits the slot, so the slot is selected and its PartInstanceContainer feeds the
        // tooltip.
        s.m_workshop.PlayerController.m_heldPart = "ram_8gb".GetPart();
        state.Pick(s.m_slot);
        Assert.True(s.m_slot.m_selected);
        Assert.Same(s.m_slot.GetComponent<PartInstanceContainer>(), ToolTips.s_component);
    }
}
