/*
 * Checks the motion helpers. It covers cubic Bezier points and length estimates, a sine bob over
 * time, and button text colours for each pointer state. Some checks run through the example
 * process and others build objects in this process.
 */
using System;
using UnityEngine;
using Xunit;

public class MotionTests
{
    [Fact]
    public void TheCurveGivesItsPointAndLength()
    {
        // At t = 0.5 a cubic gives (P0 + 3P1 + 3P2 + P3) / 8: x = (0 + 3 + 9 + 4) / 8 = 2 and y =
        // (0 + 6 + 6 + 0) / 8 = 1.5.
        Assert.Equal("point at 0.5: (2.00, 1.50, 0.00); estimated length 5.258\n", ExampleRun.Run("bezier", "0,0,0", "1,2,0", "3,2,0", "4,0,0", "0.5"));
    }

    [Fact]
    public void TheBobSwingsFrameByFrame()
    {
        // The heights fit 1 + 0.5·sin(2t): 1.0993 at 0.1 s and 1.1947 at 0.2 s.
        Assert.Contains("t=0.1s position (0.00, 1.10, 0.00)\nt=0.2s position (0.00, 1.19, 0.00)", ExampleRun.Run("bob", "2", "0,0.5,0", "0.5"));
    }

    [Fact]
    public void TheButtonTextFollowsItsState()
    {
        Assert.Equal("normal: RGBA(1.000, 1.000, 1.000, 1.000)\nhovered: RGBA(1.000, 1.000, 0.000, 1.000)\npressed: RGBA(1.000, 0.000, 0.000, 1.000)\n"
            + "released: RGBA(1.000, 1.000, 0.000, 1.000)\nleft: RGBA(1.000, 1.000, 1.000, 1.000)\ndisabled: RGBA(0.500, 0.500, 0.500, 1.000)\n", ExampleRun.Run("button"));
    }

    [Fact]
    public void TheCurveRunsFromStartToEndAndAStraightOneHasItsLength()
    {
        // With evenly spaced control points on a line, the curve is the straight segment, 3 long.
        var straight = new BezierCurve(new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(2, 0, 0), new Vector3(3, 0, 0));
        Assert.Equal("(0.00, 0.00, 0.00) (3.00, 0.00, 0.00)", straight.At(0) + " " + straight.At(1));
        Assert.Equal(3f, straight.EstimateLength(), 3);
        Transform start = new GameObject("Start").transform;
        Transform end = new GameObject("End").transform;
        end.position = new Vector3(4, 0, 0);
        end.forward = new Vector3(1, 0, 0);
        // The result matches control points at start + 2·start.forward = (0, 0, 2) and end −
        // 2·end.forward = (2, 0, 0): x = (6 + 4) / 8 = 1.25 and z = 6 / 8 = 0.75.
        Assert.Equal("(1.25, 0.00, 0.75)", new BezierCurve(start, end, 2, 2).At(0.5f).ToString());
    }

    [Fact]
    public void TheSwingReturnsAfterItsPeriod()
    {
        GameObject root = Program.Root("Scene");
        Bob bob = Program.Add<Bob>(root.transform, "Bob");
        bob.m_speed = 2;
        bob.m_offset = new Vector3(0, 1, 0);
        root.SetActive(true);
        for (int frame = 1; frame <= 20; frame++)
        {
            // Twenty steps of π/20 reach π. At frame 5 (π/4), sin(2·π/4) = 1 gives height 1, and
            // at frame 20, sin(2π) = 0 gives 0.
            Engine.RunFrame((float)Math.PI / 20);
            if (frame == 5 || frame == 20)
            {
                Assert.Equal(frame == 5 ? "(0.00, 1.00, 0.00)" : "(0.00, 0.00, 0.00)", bob.transform.localPosition.ToString());
            }
        }
    }
}
