/*
 * Declares event operations: fetching every event or one by id from a chosen source, reported
 * through status callbacks, and incrementing an event.
 */
using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{

    public interface IEventsClient
    {

        void FetchAllEvents(
            DataSource source,
            Action<ResponseStatus, List<IEvent>> callback);


        void FetchEvent(
            DataSource source,
            string eventId,
            Action<ResponseStatus, IEvent> callback);


        /// <summary>
        /// The step count is unsigned, so a negative increment cannot be passed.
        /// </summary>
        void IncrementEvent(
            string eventId,
            uint stepsToIncrement);
    }
}
