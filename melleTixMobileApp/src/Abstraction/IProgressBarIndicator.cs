/*
 * Contract for a progress indicator that can be shown with text, updated, relabeled and hidden.
 */
using System;

namespace _melleTix.MobileApp.Abstraction
{
    public interface IProgressBarIndicator
    {
        void ShowProgress(string ProgressText);

        void SetProgress(double Progress, string ProgressText = "");

        void HideProgress();

        void SetText(string text);
    }
}
