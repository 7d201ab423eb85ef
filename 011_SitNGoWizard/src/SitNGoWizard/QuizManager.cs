using System;
using System.Collections;

namespace SitNGoWizard
{
    /// <summary>
    /// Runs a quiz: the answer command ("push", "fold", "call" …, any Action.ActionType name) is
    /// recorded on the open question, and a new QuizGame is made with the running score.
    /// </summary>
    public class QuizManager
    {
        public const string QuizTournamentID = "Quiz";

        private readonly IPokerSiteManager m_pokerSiteManager;
        private readonly Options m_appOptions;
        private Options m_quizOptions;

        public QuizManager(IPokerSiteManager pokerSiteManager, Options appOptions)
        {
            m_pokerSiteManager = pokerSiteManager;
            m_appOptions = appOptions;
        }

        public void StartQuiz(Options quizOptions)
        {
            m_quizOptions = quizOptions;
        }

        public QuizGame GetNextGame(string command, IList games)
        {
            QuizGame last = 0 < games.Count ? games[games.Count - 1] as QuizGame : null;
            Action.ActionType answer;
            if (null != last && last.ActiveQuizGame && Enum.TryParse(command, true, out answer))
            {
                last.UserActionType = answer;
                last.Analyze();
            }
            int correct = 0;
            foreach (Game game in games)
            {
                if (StatusDefs.Success == game.Status) correct++;
            }
            return new QuizGame(m_pokerSiteManager, m_appOptions, m_quizOptions, correct, games.Count) { Name = (games.Count + 1).ToString() };
        }
    }
}
