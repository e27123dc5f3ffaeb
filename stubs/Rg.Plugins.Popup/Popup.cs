// Stand-in for Rg.Plugins.Popup, which no registry serves here: a popup page, its scale animation
// settings and the popup stack. There is no renderer, so pushing a popup shows it by sending it
// Appearing, and popping raises Popping and sends Disappearing.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Events;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public bool CloseWhenBackgroundIsClicked { get; set; }

        public Animations.IPopupAnimation Animation { get; set; }
    }
}

namespace Rg.Plugins.Popup.Animations
{
    public interface IPopupAnimation
    {
    }

    public enum MoveAnimationOptions
    {
        Center,
        Left,
        Right,
        Top,
        Bottom
    }

    public class ScaleAnimation : IPopupAnimation
    {
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
        public double ScaleIn { get; set; }
        public double ScaleOut { get; set; }
        public uint DurationIn { get; set; }
        public uint DurationOut { get; set; }
        public Easing EasingIn { get; set; }
        public Easing EasingOut { get; set; }
        public bool HasBackgroundAnimation { get; set; }
    }
}

namespace Rg.Plugins.Popup.Events
{
    public class PopupNavigationEventArgs : EventArgs
    {
        public PopupNavigationEventArgs(PopupPage page, bool isAnimated)
        {
            Page = page;
            IsAnimated = isAnimated;
        }

        public PopupPage Page { get; }
        public bool IsAnimated { get; }
    }
}

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation
    {
        public static PopupNavigation Instance { get; } = new PopupNavigation();

        readonly List<PopupPage> popupStack = new List<PopupPage>();

        public event EventHandler<PopupNavigationEventArgs> Popping;

        public IReadOnlyList<PopupPage> PopupStack => popupStack;

        /// <summary>
        /// Here animate is ignored and the task is already complete. With Rg.Plugins.Popup, a
        /// platform renderer shows the page and the task ends after its animation.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            popupStack.Add(page);
            page.SendAppearing();
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true)
        {
            if (popupStack.Count == 0)
                throw new InvalidOperationException("No popup page to pop.");
            var page = popupStack[popupStack.Count - 1];
            Popping?.Invoke(this, new PopupNavigationEventArgs(page, animate));
            popupStack.Remove(page);
            page.SendDisappearing();
            return Task.CompletedTask;
        }
    }
}
