// Stand-in for the ads, analytics and ranking service (AppCCloud): its views only print that they
// open; leaderboards keep each one's best score and the play count in memory.
using System;
using System.Collections.Generic;

public class AppCCloud
{
    public enum API { Analytics }

    public class LeaderBoard
    {
        public int Id;
        public string Name = "";
        public int Score;
        public float Time;
    }

    public class AdClient
    {
        public void OpenAdView() => Console.WriteLine("[AppC] cut-in ad view opens");
    }

    public class GamersClient
    {
        readonly Dictionary<int, LeaderBoard> boards = new Dictionary<int, LeaderBoard>();
        int playCount;

        public void OpenGamersView() => Console.WriteLine("[AppC] ranking view opens");

        public void SetLeaderBoard(int id, int score)
        {
            var board = GetLeaderBoard(id);
            if (score > board.Score) board.Score = score;
            boards[id] = board;
        }

        public LeaderBoard GetLeaderBoard(int id) => boards.TryGetValue(id, out var b) ? b : new LeaderBoard { Id = id };
        public void IncPlayCount() => playCount++;
        public int GetPlayCount() => playCount;
    }

    public readonly AdClient Ad = new AdClient();
    public readonly GamersClient Gamers = new GamersClient();

    public AppCCloud SetMK_iOS(string mediaKey) => this;
    public AppCCloud On(API api) => this;
    public AppCCloud Start() => this;
}
