/*
 * Extension helpers for numbers, strings and base64 images, plus static registrars that attach
 * page dialogs to the shared Actions, Alerts and Errors interactions. Each registrar takes a Page
 * and a CompositeDisposable. The handler it registers shows a dialog on that page and returns the
 * user's choice through SetOutput. Disposing the CompositeDisposable removes the registration.
 */
using SyroLix.Models;
using static SyroLix.Models.Interactions;
using ReactiveUI;
using System;
using System.IO;
using System.Reactive.Disposables;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;

namespace SyroLix.Helpers
{
    public static class Extensions
    {
        /// <summary>
        /// Double.Epsilon is the smallest positive double, so only zero and ±Double.Epsilon pass; a
        /// tiny value such as 1e-300 returns false.
        /// </summary>
        public static bool IsZero(this double val)
        {
            return Math.Abs(val) <= Double.Epsilon;
        }

        public static string FirstCharToUpper(this string input)
        {
            if (input == null) return null;

            // Strings of length 0 or 1 take the ToUpper path below: "a" gives "A", "" stays "",
            // and "abc" gives "Abc".
            if (input.Length > 1)
                return char.ToUpper(input[0]) + input.Substring(1);

            return input.ToUpper();
        }

        /// <summary>
        /// Free text inside the surveys' "answerId,1 or 0,text|" records: a comma or "|" is sent as
        /// ";" or "/", so it can't split a field or a record. Null stays null.
        /// </summary>
        public static string ToSurveyRecordText(this string text)
        {
            return text?.Replace(',', ';').Replace('|', '/');
        }

        public static ImageSource ConvertFromBase64String(this string imageSourceBase64)
        {
            // Null or empty input yields a null image instead of an exception; malformed base64
            // still throws FormatException from Convert.FromBase64String.
            if (string.IsNullOrEmpty(imageSourceBase64))
            {
                return null;
            }
            var byteArray = Convert.FromBase64String(imageSourceBase64);

            // Each time the factory is invoked, it creates a fresh MemoryStream over the same
            // decoded bytes.
            return ImageSource.FromStream(() => new MemoryStream(byteArray));
        }


        /// <summary>
        /// Uses the text as a resource key in the current LocalizationResourceManager; if the
        /// lookup throws, the input comes back unchanged.
        /// </summary>
        public static string TryTranslate(this string value)
        {
            try
            {
                return LocalizationResourceManager.Current.GetValue(value);
            }
            catch
            {
                return value;
            }
        }
    }


    public static class ActionHandler
    {
        /// <summary>
        /// Shows Actions requests as an action sheet on the page with no destructive button; the
        /// pressed button's text becomes the interaction output.
        /// </summary>
        public static void RegisterActionHandler(Page page, CompositeDisposable disposable)
        {
            Actions
                .RegisterHandler(async interaction =>
                {
                    var action = interaction.Input;
                    var result = await page
                        .DisplayActionSheet(action.Title, action.Cancel, null, action.Options)
                        .DisposeWith(disposable);
                    interaction.SetOutput(result);
                })
                .DisposeWith(disposable);
        }

        /// <summary>
        /// Same as RegisterActionHandler, but adds destroy as the destructive button, so that text
        /// can also come back as the result.
        /// </summary>
        public static void RegisterActionHandlerWithDestroy(Page page, string destroy, CompositeDisposable disposable)
        {
            Actions
                .RegisterHandler(async interaction =>
                {
                    var action = interaction.Input;
                    var result = await page
                        .DisplayActionSheet(action.Title, action.Cancel, destroy, action.Options);
                    interaction.SetOutput(result);
                })
                .DisposeWith(disposable);
        }
    }

    public static class AlertHandler
    {
        /// <summary>
        /// Shows the alert with one OK button and always reports true once it is dismissed.
        /// </summary>
        public static void RegisterAlertHandler(Page page, CompositeDisposable disposable)
        {
            Alerts
                .RegisterHandler(async interaction =>
                {
                    var alertArg = interaction.Input;
                    await page.DisplayAlert(alertArg.Title, alertArg.Body, "OK");
                    interaction.SetOutput(true);
                })
                .DisposeWith(disposable);
        }
    }

    public static class ErrorHandler
    {
        /// <summary>
        /// Asks whether to retry: the first button gives ErrorRecoveryOption.Retry, the second
        /// gives Abort.
        /// </summary>
        public static void RegisterErrorHandlerWithRetry(Page page, CompositeDisposable disposable)
        {
            Errors
                .RegisterHandler(async interaction =>
                {
                    var result = await page.DisplayAlert("Упс!", "Видно, что-то произошло. Повторить?", "Да", "Нет");
                    interaction.SetOutput(result ? ErrorRecoveryOption.Retry : ErrorRecoveryOption.Abort);
                })
                .DisposeWith(disposable);
        }

        /// <summary>
        /// Shows a fixed message with one button and always answers Abort.
        /// </summary>
        public static void RegisterErrorHandler(Page page, CompositeDisposable disposable)
        {
            Errors
                .RegisterHandler(async interaction =>
                {
                    await page.DisplayAlert("Упс!", "Видно, что-то произошло.", "Хм");
                    interaction.SetOutput(ErrorRecoveryOption.Abort);
                })
                .DisposeWith(disposable);
        }

        public static void RegisterErrorHandler(Page page, CompositeDisposable disposable, string message)
        {
            Errors
                .RegisterHandler(async interaction =>
                {
                    // A null message is shown as an empty body; the result is always Abort.
                    await page.DisplayAlert("Упс!", message ?? "", "OK");
                    interaction.SetOutput(ErrorRecoveryOption.Abort);
                })
                .DisposeWith(disposable);
        }
    }



}
