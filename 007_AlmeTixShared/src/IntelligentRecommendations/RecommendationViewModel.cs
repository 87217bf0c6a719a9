namespace AlmeTix.Shared.IntelligentRecommendations
{
    public class RecommendationViewModel
    {
    }
}
