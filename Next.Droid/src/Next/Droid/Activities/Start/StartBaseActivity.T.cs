/*
 * Generic form of StartBaseActivity adding no members; T must derive from AppViewModelBase.
 */
#nullable disable
using System;
using TelmeZo.ViewModels;

namespace Next.Droid.Activities.Start;

/// <summary>
/// Each use of this generic form triggers a compiler warning.
/// </summary>
[Obsolete("Just use StartBaseActivity without a Type Parameter")]
public abstract class StartBaseActivity<T> : StartBaseActivity where T : AppViewModelBase { }
