/*
 * Reply bodies that APIHandler deserializes from JSON; both carry Status and Message, with data as
 * a string map or a list of level scores.
 */
using System.Collections.Generic;

namespace Models.Response
{
    /// <summary>
    /// Purpose: Reply bodies from the game server
    /// </summary>
    public class Response
    {
        public string Status;
        public string Message;
        public Dictionary<string, string> data;
    }

    public class ScoreResponse
    {
        public string Status;
        public string Message;
        public List<ScoreList> data;
    }

    public class ScoreList
    {
        public int levelId;
        public int score;
    }
}
