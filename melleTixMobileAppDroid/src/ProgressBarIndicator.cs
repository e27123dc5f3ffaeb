using System;
using AndroidHUD;
using Xamarin.Forms;

[assembly: Dependency(typeof(_melleTix.MobileApp.Droid.ProgressBarIndicator))]

namespace _melleTix.MobileApp.Droid
{
    /// <summary>
    /// Android progress overlay; SetProgress and SetText only redraw once ShowProgress has flagged
    /// the overlay visible, and ShowProgress itself draws nothing.
    /// </summary>
    public class ProgressBarIndicator : _melleTix.MobileApp.Abstraction.IProgressBarIndicator
    {
        private volatile bool isHudVisible;

        public void HideProgress()
        {
            // Cleared at once, so an update made after this call is dropped rather than queued
            // behind the dismissal, where it would reopen the overlay.
            isHudVisible = false;
            Device.BeginInvokeOnMainThread(() => {
                AndHUD.Shared.Dismiss(Android.App.Application.Context);
            });
        }       

        public void SetProgress(double Progress, string ProgressText = "")
        {
            if(!isHudVisible)
            {
                return;
            }

            Device.BeginInvokeOnMainThread(() => {
                // Progress is a fraction; 0.42 shows "42%" after the text and passes 42 to the
                // HUD, with no clamping of values outside 0 to 1.
                AndHUD.Shared.Show(Android.App.Application.Context,(ProgressText + ((int)(Progress*100)).ToString() + "%"), (int)(Progress*100), MaskType.Black, timeout: null);
            });
        }

        public void SetText(string Text)
        {
            if (!isHudVisible)
            {
                return;
            }

            Device.BeginInvokeOnMainThread(() => {
                // A progress of -1 shows the text with an indeterminate spinner instead of a
                // percentage.
                AndHUD.Shared.Show(Android.App.Application.Context, Text, progress: -1, maskType: MaskType.Black, timeout: null);
            });
        }

        public void ShowProgress(string ProgressText)
        {
            // Set at once, so a SetProgress call made right after ShowProgress from another thread
            // sees it.
            isHudVisible = true;
        }
    }
   
}
