// Stands in for the phone's status bar: there is none here, so IsVisible only keeps its value.
using System;
using System.Windows;

namespace Microsoft.Phone.Shell
{
    public static class SystemTray
    {
        public static readonly DependencyProperty IsVisibleProperty =
            DependencyProperty.RegisterAttached("IsVisible", typeof(Boolean), typeof(SystemTray));

        public static Boolean GetIsVisible(DependencyObject element)
        {
            return (Boolean)element.GetValue(IsVisibleProperty);
        }

        public static void SetIsVisible(DependencyObject element, Boolean isVisible)
        {
            element.SetValue(IsVisibleProperty, isVisible);
        }
    }
}
