using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The review app and a ranking list.
/// </summary>
public static class ReviewScreens
{
    public static int RunReviews(string[] args)
    {
        Program.Boot();
        CareerStatus career = new CareerStatus(args.FirstOrDefault() ?? "Bench & Co", 0, new DateTime(2026, 1, 5));
        CustomerReview[] reviews = args.Skip(1).Select(r => r.Split('|')).Select((p, i) => new CustomerReview(i * 2, p[0], p.Length > 2 ? p[2] : "", i, float.Parse(p[1]))).ToArray();
        foreach (CustomerReview review in reviews.SkipLast(1))
        {
            career.AddReview(review);
        }
        ReviewApp app = BuildReviewApp();
        Print(app, "the app opened");
        if (reviews.Length > 0)
        {
            career.AddReview(reviews.Last());
            Program.Frames();
            Print(app, "a new review arrived");
        }
        return 0;
    }

    public static ReviewApp BuildReviewApp()
    {
        GameObject prefabs = Program.Root("Prefabs");
        ReviewEntry entry = Program.Add<ReviewEntry>(prefabs.transform, "ReviewEntry");
        entry.m_date = Program.Add<Text>(entry.transform, "Date");
        entry.m_from = Program.Add<Text>(entry.transform, "From");
        entry.m_rating = BuildStars(entry.transform);
        entry.m_body = Program.Add<Text>(entry.transform, "Body");
        entry.m_avatar = Program.Add<Image>(entry.transform, "Avatar");
        entry.m_avatars = Enumerable.Range(0, 3).Select(i => Sprite.Create(new Texture2D(1, 1) { name = "avatar" + i }, new Rect(0, 0, 1, 1), Vector2.zero)).ToArray();

        GameObject scene = Program.Root("Computer");
        ReviewApp app = Program.Add<ReviewApp>(scene.transform, "ReviewApp");
        app.m_companyName = Program.Add<Text>(app.transform, "CompanyName");
        app.m_path = Program.Add<Text>(app.transform, "Path");
        app.m_nReviews = Program.Add<Text>(app.transform, "NReviews");
        app.m_starRating = BuildStars(app.transform);
        app.m_reviewContainer = Program.Child(app.transform, "Reviews").transform;
        Program.Child(app.m_reviewContainer, "Header");
        app.m_reviewPrefab = entry;
        scene.SetActive(true);
        Program.Frames();
        return app;
    }

    private static StarRating BuildStars(Transform parent)
    {
        StarRating stars = Program.Add<StarRating>(parent, "Stars");
        stars.m_stars = Enumerable.Range(0, 5).Select(i => Program.Add<Image>(stars.transform, "Star" + i)).ToArray();
        return stars;
    }

    public static string Stars(StarRating rating)
    {
        return rating.m_stars.Sum(s => s.fillAmount).ToString("0.##") + " stars (" + string.Join(" ", rating.m_stars.Select(s => s.fillAmount.ToString("0.##"))) + ")";
    }

    public static void Print(ReviewApp app, string step)
    {
        Console.WriteLine("== after " + step);
        Console.WriteLine(app.m_companyName.text + " | " + app.m_path.text + " | " + app.m_nReviews.text);
        Console.WriteLine("rating: " + Stars(app.m_starRating));
        foreach (ReviewEntry e in app.m_reviewContainer.GetComponentsInChildren<ReviewEntry>())
        {
            Console.WriteLine("review: " + e.m_date.text + " | " + e.m_from.text + " | " + Stars(e.m_rating) + " | " + e.m_body.text + " | " + e.m_avatar.sprite.name);
        }
    }

    public static int RunRanking(string[] args)
    {
        var scores = args.Select(a => a.Split('=')).Select(p => (part: p[0].GetPart(), score: int.Parse(p[1]))).OrderByDescending(s => s.score).ToArray();
        if (scores.Any(s => s.part == null))
        {
            Console.WriteLine("Usage: ranking PART_ID=SCORE... (ids from src/Resources/Parts.csv)");
            return 2;
        }
        RankAppRow prefab = BuildRankRow(Program.Root("Prefabs").transform);
        Transform list = Program.Child(null, "RankingList").transform;
        RankAppRow[] rows = scores.Select((s, i) => prefab.Instantiate(list, s.part, s.score, i + 1, scores[0].score)).ToArray();
        rows.FirstOrDefault()?.SetHighlighted(true);
        foreach (RankAppRow row in rows)
        {
            Console.WriteLine("#" + row.m_rank.text + " " + row.m_name.text + " (" + row.GetPart().m_id + ") score " + row.m_score.text
                + ", bar " + row.m_scoreBar.fillAmount.ToString("0.##") + (row.m_highlight.activeSelf ? ", highlighted" : ""));
        }
        return 0;
    }

    public static RankAppRow BuildRankRow(Transform parent)
    {
        RankAppRow row = Program.Add<RankAppRow>(parent, "RankRow");
        row.m_rank = Program.Add<Text>(row.transform, "Rank");
        row.m_name = Program.Add<Text>(row.transform, "Name");
        row.m_score = Program.Add<Text>(row.transform, "Score");
        row.m_scoreBar = Program.Add<Image>(row.transform, "Bar");
        row.m_highlight = Program.Child(row.transform, "Highlight", false);
        return row;
    }
}
