// Stand-in for the board maker's WPF control library (ML-Framework), which no registry serves:
// only the members that ClockSource uses.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ML
{
    public enum PopupAlignment
    {
        RightBottom
    }

    public class PopupProperties
    {
        public double width;
        public double height;
    }

    public class MLPopup
    {
        public string Name { get; set; }
        public FrameworkElement PopupContent { get; set; }
        public PopupProperties PopupProperties { get; set; }
        public PopupAlignment PopupAlignment { get; set; }
    }

    public class MLPopupManager
    {
        private static MLPopupManager manager = new MLPopupManager();

        public static MLPopupManager getManager()
        {
            return manager;
        }

        /// <summary>
        /// Shows the popup's content below sender, its right edge on sender's (RightBottom). The
        /// content is taken out of the panel, or the earlier popup's frame, that holds it and made visible.
        /// </summary>
        public void ShowPopup(MLPopup popup, object sender, bool staysOpen, bool allowsTransparency)
        {
            FrameworkElement content = popup.PopupContent;
            Panel panel = content.Parent as Panel;
            if (panel != null)
                panel.Children.Remove(content);
            Decorator frame = content.Parent as Decorator;
            if (frame != null)
                frame.Child = null;
            content.Visibility = Visibility.Visible;

            FrameworkElement target = sender as FrameworkElement;
            Popup shown = new Popup
            {
                Name = popup.Name,
                Child = new Border { Child = content, Background = SystemColors.WindowBrush, BorderBrush = SystemColors.ActiveBorderBrush, BorderThickness = new Thickness(1) },
                Width = popup.PopupProperties.width,
                Height = popup.PopupProperties.height,
                PlacementTarget = target,
                Placement = PlacementMode.Bottom,
                HorizontalOffset = target == null ? 0 : target.ActualWidth - popup.PopupProperties.width,
                StaysOpen = staysOpen,
                AllowsTransparency = allowsTransparency
            };
            shown.IsOpen = true;
        }
    }
}
