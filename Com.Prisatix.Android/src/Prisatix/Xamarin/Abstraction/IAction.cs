namespace Prisatix.Xamarin.Abstraction
{
    /// <summary>
    /// A timed action of the agent: values reported on it travel with it, and it ends when left.
    /// </summary>
    public interface IAction
    {
        void ReportValue(string valueName, string value);
        void LeaveAction();
    }
}
