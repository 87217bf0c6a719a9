namespace AlmeTix.Shared.ViewModels
{
    public class ContingencyViewModel
    {
    }
}
