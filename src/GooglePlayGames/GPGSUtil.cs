/*
 * Declares the delegate shape for reporting a progress value against an id, with a boolean outcome
 * callback; missing XML-doc warnings are switched off here.
 */
#pragma warning disable 1591

using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.SavedGame;
using GooglePlayGames.BasicApi.Quests;
using GooglePlayGames.Native;
using GooglePlayGames.Native.PInvoke;
using UnityEngine;

namespace GooglePlayGames
{
    delegate void ReportProgress(string id, double progress,
                                 Action<bool> callback);
}
