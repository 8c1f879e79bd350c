using System.Collections.Generic;

[System.Serializable]
public class QuizQuestion {
	public string prompt = string.Empty;
	// IDs, the part of an object's name after "~", that count as correct.
	public List<string> answers = new List<string>();

	public virtual void addPossibleAnswer(string answer)
	{
		answers.Add(answer);
	}
}
