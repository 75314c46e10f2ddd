/*
 * Shared ReactiveUI Interaction channels through which view models ask the UI for errors, alerts,
 * messages, action sheets, navigation, confirmations and popups, each typed by what it sends and
 * what it awaits back.
 */
using System;
using System.Reactive;
using SyroLix.ViewModels;
using ReactiveUI;

namespace SyroLix.Models;

public static class Interactions
{
    public static readonly Interaction<Exception, ErrorRecoveryOption> Errors = new();

    public static readonly Interaction<AlertArgs, bool> Alerts = new();
    
    public static readonly Interaction<string, Unit> Messages = new();
    
    public static readonly Interaction<ActionSheetArgs, string> Actions = new();

    public static readonly Interaction<string, BaseViewModel> Navigate = new();

    public static readonly Interaction<ConfirmArgs, bool> Confirms = new();

    /// <summary>
    /// Each closed type VM gets its own static Interaction, because every generic instantiation has
    /// separate static fields.
    /// </summary>
    public static class Popup<VM>
    {
        public static readonly Interaction<Action<VM>, Unit> Interaction = new();
    }
}
