/*
 * Checks the review app and the ranking list through example runs. It also checks, in this
 * process, that a destroyed review app removes its static new-review listener.
 */
using System;
using System.Linq;
using Xunit;

public class ReviewTests
{
    [Fact]
    public void TheReviewAppShowsTheLatestReviewsAndRebuildsOnANewOne()
    {
        string run = ExampleRun.Run("reviews", "Byte Fixers", "Ann|5|Great job", "Bob|2|Slow", "Cy|4|Fine work");
        // Two reviews give (5 + 2) / 2 = 3.5, shown as three full stars and a half star, newest
        // review first.
        Assert.Contains("== after the app opened\nByte Fixers | Reviews > Byte Fixers | Based on the last 10 reviews\nrating: 3.5 stars (1 1 1 0.5 0)\n"
            + "review: 01/07/2026 | Bob | 2 stars (1 1 0 0 0) | Slow | avatar1\nreview: 01/05/2026 | Ann | 5 stars (1 1 1 1 1) | Great job | avatar0\n== after", run);
        // A third review gives (5 + 2 + 4) / 3 = 3.67, so the fourth star is 0.67 full.
        Assert.Contains("rating: 3.67 stars (1 1 1 0.67 0)\nreview: 01/09/2026 | Cy | 4 stars (1 1 1 1 0) | Fine work | avatar2\nreview: 01/07/2026 | Bob", run);
    }

    [Fact]
    public void TheRankingListIsFilledBestFirst()
    {
        Assert.Equal("#1 Graphics Card (gpu_basic) score 300, bar 1, highlighted\n#2 Quad Core CPU (cpu_quad) score 120, bar 0.4\n#3 8GB RAM (ram_8gb) score 30, bar 0.1\n",
            ExampleRun.Run("ranking", "cpu_quad=120", "gpu_basic=300", "ram_8gb=30"));
    }

    [Fact]
    public void TheRatingTakesTheLastTenAndTheListAtMostTwenty()
    {
        // Reviews 0 to 11 have one star and 12 to 21 have five, so a rating over the last ten can
        // only be 5.
        string[] reviews = Enumerable.Range(0, 22).Select(i => "R" + i + "|" + (i < 12 ? 1 : 5) + "|text").ToArray();
        string run = ExampleRun.Run(new[] { "reviews", "Biz" }.Concat(reviews).ToArray());
        string after = run.Substring(run.IndexOf("== after a new review"));
        Assert.Contains("rating: 5 stars", after);
        Assert.Equal(20, after.Split('\n').Count(l => l.StartsWith("review:")));
        // With no reviews the rating is 0 and no star is filled.
        Assert.EndsWith("rating: 0 stars (0 0 0 0 0)\n", ExampleRun.Run("reviews", "Empty"));
    }

    [Fact]
    public void AClosedAppStopsListening()
    {
        Program.Boot();
        CareerStatus career = new CareerStatus("Test", 0, default);
        ReviewApp app = ReviewScreens.BuildReviewApp();
        career.AddReview(new CustomerReview(1, "Ann", "Good", 0, 4));
        Program.Frames();
        Assert.Single(app.m_reviewContainer.GetComponentsInChildren<ReviewEntry>());
        UnityEngine.Object.Destroy(app.gameObject);
        Program.Frames();
        // After the destroy and a frame, the private static event field holds no handler.
        Assert.Null(typeof(CareerStatus).GetField("s_onNewReview", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null));
    }
}
