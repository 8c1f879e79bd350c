/*
 * Runs the anatomy quizzes by clicking scene parts found through XMLFunctions.gameobjectIDHash and
 * pressing the quiz buttons. OpenQuizGrid brings a new player to the quiz grid, and Answer picks
 * and submits a right or wrong part for the current question. The tests check grading, tries left,
 * highlighting, paging, quitting and the questions read from the quiz file.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class QuizTests
{
	/// <summary>
	/// Found again on each access, so the current player's QuizManager is always used.
	/// </summary>
	static QuizManager Quiz { get { return (QuizManager)GameObject.Find("QuizMan").GetComponent("QuizManager"); } }

	static void OpenQuizGrid()
	{
		Viewer.Start();
		Player.Click("TakeQuizLand");
		Assert.True(Viewer.WaitUntil(() => Viewer.Drawn("Quiz: Review Anatomy"), 2));
	}

	static void Answer(bool right)
	{
		// A right answer clicks the part for the first expected id.
		string id = Quiz.getCurrentQuestion().answers[0];
		// A wrong answer uses the first of two fixed ids that the question does not accept; if it
		// accepts both, First throws.
		string wrong = new[] { "000676", "000677" }.First(a => !Quiz.getCurrentQuestion().answers.Contains(a));
		Viewer.ClickOn(((GameObject)Viewer.Get<XMLFunctions>().gameobjectIDHash[right ? id : wrong]).name);
		Player.Click("Submit");
	}

	[Fact]
	public void QuizGradesTriesHighlightsAndShowsResults()
	{
		OpenQuizGrid();
		Assert.True(Viewer.Drawn("Systemic Arteries"));
		Assert.Equal(new[] { "Heart Parts", "Great Vessels" }, Viewer.Thumbs);
		Player.Click("Heart Parts");
		Player.Wait(1);
		Assert.True(Viewer.Drawn("1 of 3"));
		// The prompt is drawn with the tries left appended, starting at 3.
		Assert.Contains(Player.lastFrame, c => c.text == Quiz.getCurrentQuestion().prompt + " (3 tries left)");
		Answer(true);
		Assert.True(Viewer.Drawn("That is correct."));
		Player.Click("Next");
		Assert.True(Viewer.Drawn("2 of 3"));
		Answer(false);
		Assert.True(Viewer.Drawn("That is incorrect."));
		// Each wrong submit uses one try, so two misses leave 3 − 2 = 1.
		Assert.Equal(2, Quiz.remainingTries);
		Player.Click("Try Again");
		Answer(false);
		Assert.Equal(1, Quiz.remainingTries);
		Player.Click("Highlight");
		GameObject answer = (GameObject)Viewer.Get<XMLFunctions>().gameobjectIDHash[Quiz.getCurrentQuestion().answers[0]];
		// Highlight selects the first expected part and makes sure it is enabled.
		Assert.Same(answer, Viewer.Get<SelectionFunctions>().selectedObjects[0]);
		Assert.True(answer.renderer.enabled);
		Player.Click("Next");
		Answer(true);
		Player.Click("Next");
		// Questions one and three were right and question two was missed, so the result is 2 of 3.
		Assert.True(Viewer.Drawn("You got 2 of 3 questions correct."));
		Player.Click("OK");
		Assert.True(Viewer.Drawn("Quiz: Review Anatomy"));
		Assert.False(Viewer.Errors);
	}

	[Fact]
	public void MoreThanThirtySixQuizzesArePagedThirtySixToAPage()
	{
		Viewer.Start();
		// With 2 quizzes from data plus 38 extras there are 40, so page two starts at index 36,
		// which is Extra 34.
		for (int i = 0; i < 38; i++) Quiz.quizviews.Add(new global::Quiz { shortName = "Extra " + i });
		Player.Click("TakeQuizLand");
		Assert.True(Viewer.WaitUntil(() => Viewer.Drawn("Quiz: Review Anatomy"), 2));
		Assert.Equal(36, Viewer.Thumbs.Length);
		Player.Click("Go to Page 2 >");
		Player.Frame();
		Assert.Equal(new[] { "Extra 34", "Extra 35", "Extra 36", "Extra 37" }, Viewer.Thumbs);
	}

	[Fact]
	public void QuitEndsAQuizAtOnce()
	{
		OpenQuizGrid();
		Player.Click("Great Vessels");
		Player.Wait(1);
		Player.Click("Quit");
		// Quit ends the quiz at once, with no confirmation step.
		Assert.False(Quiz.quizInProgress);
		Assert.True(Viewer.Drawn("Quiz: Review Anatomy"));
	}

	[Fact]
	public void QuizFileIsReadWholeAndShufflingKeepsEveryQuestion()
	{
		OpenQuizGrid();
		// The two quizzes hold 3 and 2 questions, so the whole file was read.
		Assert.Equal(new[] { 3, 2 }, Quiz.quizviews.Select(q => q.questions.Count));
		Assert.Equal("Select the superior vena cava.", Quiz.quizviews[1].questions[1].prompt);
		Assert.Equal(new[] { "000697", "000702" }, Quiz.quizviews[0].questions[2].answers);
		string[] prompts = Quiz.quizviews[0].questions.Select(q => q.prompt).OrderBy(p => p).ToArray();
		for (int i = 0; i < 5; i++)
		{
			Quiz.randomizeQuestionOrder(Quiz.quizviews[0]);
			// Prompts are compared after sorting, so shuffling may change the order but must keep
			// every question.
			Assert.Equal(prompts, Quiz.quizviews[0].questions.Select(q => q.prompt).OrderBy(p => p));
		}
	}
}
