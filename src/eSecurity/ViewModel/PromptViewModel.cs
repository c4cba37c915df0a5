using System.Windows;

namespace eSecurity.ViewModel
{
    /// <summary>
    /// PageSmsCenterNumber keeps it; nothing reads a member yet.
    /// </summary>
    public class PromptViewModel : DependencyObject
    {
    }
}
