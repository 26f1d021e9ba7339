/*
 * Declares a callback type that reports progress for an ID and then signals success.
 */
#pragma warning disable 1591

using System;
using GooglePlayGames.OurUtils;

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress,
        System.Action<bool> callback);
}
