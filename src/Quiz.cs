using System.Collections.Generic;

[System.Serializable]
public class Quiz {
	public string shortName;
	public string fullName;
	// The view string applied through initTimeline when the quiz and each question start.
	public string timelineString = string.Empty;
	public List<QuizQuestion> questions = new List<QuizQuestion>();
}
