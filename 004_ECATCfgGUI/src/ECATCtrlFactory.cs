using System.Windows;

namespace ECATCfgGUI
{
    /// <summary>
    /// What the controls share with the program that hosts them.
    /// </summary>
    public static class ECATCtrlFactory
    {
        /// <summary>
        /// Gives a dialog or control the host application's global resources (its styles), also
        /// where the element is not below the application in the tree.
        /// </summary>
        public static void ApplyGlobalResourceDictionary(FrameworkElement element)
        {
            if (Application.Current == null)
                return;

            ResourceDictionary global = Application.Current.Resources;
            if (!element.Resources.MergedDictionaries.Contains(global))
                element.Resources.MergedDictionaries.Add(global);
        }
    }
}
