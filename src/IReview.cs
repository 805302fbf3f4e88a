/// <summary>
/// A review's day, sender, text, avatar id and stars, as CareerStatus keeps them.
/// </summary>
public interface IReview
{
    int GetDay();
    string GetFrom();
    string GetReview();
    int GetAvatarId();
    float GetStars();
}
