using System;

namespace GooglePlayGames.BasicApi.SavedGame
{


    /// <summary>
    /// Read-only description of one saved game. TotalTimePlayed is the figure the
    /// UseLongestPlaytime conflict strategy compares, and Filename identifies the save across both
    /// versions of a conflict.
    /// </summary>
    public interface ISavedGameMetadata
    {
        /// <summary>
        /// Whether the saved game object is Open or not.
        /// </summary>
        /// <value><c>true</c> if this saved game file is open; otherwise,
        /// <c>false</c>.</value>
        bool IsOpen { get; }


        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        string Filename { get; }


        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        string Description { get; }


        /// <summary>
        /// Gets the cover image URL.
        /// </summary>
        /// <value>The cover image URL.</value>
        string CoverImageURL { get; }


        /// <summary>
        /// Gets the total time played.
        /// </summary>
        /// <value>The total time played.</value>
        TimeSpan TotalTimePlayed { get; }


        /// <summary>
        /// Gets the last modified timestamp.
        /// </summary>
        /// <value>The last modified timestamp.</value>
        DateTime LastModifiedTimestamp { get; }
    }
}
