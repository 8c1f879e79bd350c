/*
 * Loads quizzes from an XML text resource into Quiz objects, draws a paged grid of quiz
 * thumbnails, and runs the chosen quiz in an immediate-mode GUI panel along the bottom of the
 * screen. Start parses "qv_quizzes". Clicking a thumbnail in showQuizThumbs calls startQuiz, which
 * shuffles the questions and resets the counters. Each frame OnGUI then draws displayQuiz or
 * displayFinalResults, depending on the quizInProgress, showingFeedback, sawAnswer and
 * showingFinalResults flags. Submit grades the current selection, Next steps through the questions
 * until the results screen, and OK or Quit call endQuiz. Other components are reached only through
 * the ReferenceManager held in refMan.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

[System.Serializable]
public class QuizManager : MonoBehaviour {
	/// <summary>
	/// Resolved in Awake from the scene object named "RefMan". Start and every later method call
	/// through it.
	/// </summary>
	public ReferenceManager refMan;
	/// <summary>
	/// Rebuilt from scratch by each prepareQuizviewsFromXML call. The index j of an entry also
	/// picks thumbnail image number j+1 in showQuizThumbs.
	/// </summary>
	public System.Collections.Generic.List<Quiz> quizviews;
	/// <summary>
	/// True while a question is on screen. advanceQuestion clears it when the results screen takes
	/// over, and touchingQuizPanel reports hits only while it is set.
	/// </summary>
	public bool quizInProgress;
	/// <summary>
	/// Switches displayQuiz between the Submit view and the correct/incorrect view. Try Again,
	/// Next, startQuiz and endQuiz clear it.
	/// </summary>
	public bool showingFeedback;
	public bool showingFinalResults;
	public bool lastQuestionCorrect;
	/// <summary>
	/// Reset to 3 for each question and lowered by one per wrong Submit. For example, two wrong
	/// answers leave 1 and Try Again is still offered; a third leaves 0 and only Highlight and Next
	/// remain. Highlight forces it to 0.
	/// </summary>
	public int remainingTries;
	/// <summary>
	/// Set once Highlight has revealed the answer, which hides the Highlight button and the "That
	/// is incorrect." text until the next question.
	/// </summary>
	public bool sawAnswer;
	public Quiz chosenQuiz;
	/// <summary>
	/// -1 before any quiz is started. startQuiz sets it to 0 and advanceQuestion increments it, and
	/// getCurrentQuestion indexes chosenQuiz.questions with it directly.
	/// </summary>
	public int questionIdx = -1;
	/// <summary>
	/// Counts questions answered right. After a correct answer only Next is offered, so each
	/// question adds at most one.
	/// </summary>
	public int correctQuestions;
	public bool showingQuizviews;
	/// <summary>
	/// Thumbnails per grid row. showQuizThumbs resets it to 8 on every call and changes it partway
	/// through the layout.
	/// </summary>
	private int rowCount = 6;
	/// <summary>
	/// qvStart and qvEnd bound the slice of quizviews shown on the current thumbnail page. They are
	/// fields so that the chosen page persists across GUI frames.
	/// </summary>
	private int qvStart;
	private int qvEnd;
	/// <summary>
	/// The panel area in GUI coordinates. It starts as a scaled 100x100 square in Start,
	/// displayQuiz replaces it every frame, and touchingQuizPanel tests points against it.
	/// </summary>
	private Rect quizRect;
	public virtual void Awake () {
		// The lookup runs in Awake because Start already needs refMan for guiModifier and the
		// timeline.
		refMan = GameObject.Find("RefMan").GetComponent(typeof(ReferenceManager)) as ReferenceManager;
		quizInProgress = false;
		showingFeedback = false;
		showingFinalResults = false;
		lastQuestionCorrect = false;
		chosenQuiz = null;
		remainingTries = 0;
		sawAnswer = false;
	}
	public virtual void Start() {
		// Placeholder size only. With a guiModifier of 2 it is 200x200 until displayQuiz first
		// resizes it.
		quizRect = new Rect(0,0,100 * refMan.guiMenu().guiModifier(),100 * refMan.guiMenu().guiModifier());
		prepareQuizviewsFromXML("qv_quizzes");
	}
	public virtual void  showQuizviews( bool trueOrFalse) {
		showingQuizviews = trueOrFalse;
	}
	/// <summary>
	/// A streaming parse that remembers the name of the last opened element and assigns each text
	/// node by that name. A qv element closes the pending question and quiz, and a question element
	/// closes the pending question. Text under timeline, prompt and answer fills in the current
	/// objects. For example, &lt;qv short="A"
	/// full="B"&gt;&lt;timeline&gt;t&lt;/timeline&gt;&lt;question&gt;&lt;prompt&gt;p&lt;/prompt&gt;&lt;answer&gt;x&lt;/answer&gt;&lt;answer&gt;y&lt;/answer&gt;&lt;/question&gt;&lt;/qv&gt;
	/// gives one Quiz with one question that has two answers. A missing resource leaves an empty
	/// list.
	/// </summary>
	public virtual void  prepareQuizviewsFromXML( string filename) {
		TextAsset textAsset = Resources.Load(filename) as TextAsset;
		string curTimelineString = String.Empty;
		string curShort = String.Empty;
		string curFull = String.Empty;
		Quiz curQuiz = null;
		QuizQuestion curQuestion = null;
		string curElementName = String.Empty;
		quizviews = new System.Collections.Generic.List<Quiz>();
		if (textAsset != null) {
			XmlTextReader reader = new XmlTextReader(new StringReader(textAsset.text));
			// With no resolver, the reader does not fetch external resources such as DTDs
			// referenced by the document.
			reader.XmlResolver = null;
			while (reader.Read()) {
				var nType = reader.NodeType;
				if(nType == XmlNodeType.Element) { // The node is an element.
					
					// This name stays set after the element closes, so later text is credited to
					// the most recently opened element. Indentation arrives as Whitespace nodes,
					// not Text, so it never reaches the Text branch.
					curElementName = reader.Name;
					
					if(curElementName == "qv") {
						// A new qv closes the question still open in the previous quiz before that
						// quiz is added to the list.
						if (curQuestion != null) {
							curQuiz.questions.Add(curQuestion);
							curQuestion = null;
						}
						if (curQuiz != null) quizviews.Add(curQuiz);
						curQuiz = new Quiz();
						curQuiz.shortName = reader.GetAttribute("short");
						curQuiz.fullName = reader.GetAttribute("full");
					} else if(curElementName == "timeline") {
						
					} else if(curElementName == "question") {
						// A new question element closes the previous question of the same quiz.
						if (curQuestion != null) curQuiz.questions.Add(curQuestion);
						curQuestion = new QuizQuestion();
					} else if(curElementName == "prompt") {
					} else if(curElementName == "answer") {
						
					}
					
					
				} else if(nType == XmlNodeType.Text) {
					
					if(curElementName == "qv") {
					} else if(curElementName == "timeline") {
						if (curQuiz != null) curQuiz.timelineString = reader.Value;
					} else if(curElementName == "question") {
					} else if(curElementName == "prompt") {
						if (curQuestion != null) curQuestion.prompt = reader.Value;
					} else if(curElementName == "answer") {
						// Each answer element adds one more accepted answer. Matching any one of
						// them grades a question correct.
						if (curQuestion != null) curQuestion.addPossibleAnswer(reader.Value);
					}
					
				} else {
				}
			}
			// The loop only flushes items when a new qv or question opens, so the last question
			// and quiz are added here.
			if (curQuestion != null) curQuiz.questions.Add(curQuestion);
			if (curQuiz != null) quizviews.Add(curQuiz);
		}
		textAsset = null;
	}
	/// <summary>
	/// A draw-and-remove shuffle, in which each draw picks evenly among the questions still left.
	/// remainingq is the same list as quiz.questions, so that list is emptied as items move and is
	/// then replaced by shuffledQuestions.
	/// </summary>
	public virtual void  randomizeQuestionOrder( Quiz quiz) {
		System.Collections.Generic.List<QuizQuestion> shuffledQuestions = new System.Collections.Generic.List<QuizQuestion>();
		System.Collections.Generic.List<QuizQuestion> remainingq = quiz.questions;
		int randomIndex;
		QuizQuestion randomQ;
		while(remainingq.Count > 0) {
			// Random.value can return 1.0, so the index is kept below Count.
			randomIndex = Mathf.Min((int) (UnityEngine.Random.value * remainingq.Count), remainingq.Count - 1);
			randomQ = remainingq[randomIndex];
			shuffledQuestions.Add(randomQ);
			remainingq.RemoveAt(randomIndex);
		}
		quiz.questions = shuffledQuestions;
	}
	public virtual void  startQuiz( Quiz quizToBegin) {
		quizInProgress = true;
		showingFeedback = false;
		remainingTries = 3;
		chosenQuiz = quizToBegin;
		// Shuffling happens before questionIdx is set to 0, so the first question shown is the
		// first one in the shuffled order.
		randomizeQuestionOrder(chosenQuiz);
		questionIdx = 0;
		correctQuestions = 0;
		refMan.guiMenu().quickviewsFlag = false;
		// The current quickviews selection is saved before it is cleared.
		refMan.guiMenu().lastQuickviewsSelection = refMan.guiMenu().quickviewsSelection;
		refMan.guiMenu().quickviewsSelection = String.Empty;
		refMan.guiMenu().enableQuizzingMode(true);
		refMan.selectionFunctions().deselectAll("placeholder");
		// The coroutine runs on the timeline component, so that component's lifetime governs it,
		// not this one's.
		refMan.timelineManager().StartCoroutine(refMan.timelineManager().initTimeline(chosenQuiz.timelineString));
	}
	/// <summary>
	/// Leaves chosenQuiz and questionIdx as they are, and sets quizFlag false. The OK and Quit
	/// buttons call this and then set quizFlag true, so that order must be kept.
	/// </summary>
	public virtual void  endQuiz() {
		refMan.guiMenu().enableQuizzingMode(false);
		refMan.selectionFunctions().deselectAll("placeholder");
		quizInProgress = false;
		showingFeedback = false;
		showingFinalResults = false;
		sawAnswer = false;
		remainingTries = 3;
		refMan.guiMenu().quizFlag = false;
	}
	public virtual QuizQuestion getCurrentQuestion() {
		return chosenQuiz.questions[questionIdx];
	}
	/// <summary>
	/// Reads only the first selected object and takes the part of its name after the first "~". For
	/// example, "Aorta~arch" gives "arch". That text is compared for exact equality with each
	/// accepted answer. With no selection, or no "~" in the name, nothing is extracted. A correct
	/// answer does not use up a try.
	/// </summary>
	public virtual void  gradeCurrentQuestion() {
		UnityScript.Lang.Array selection = refMan.selectionFunctions().selectedObjects;
		GameObject selectedObject = null;
		var selName = String.Empty;
		int idx;
		if (selection.length > 0) {
			selectedObject = selection[0] as GameObject;
			idx = selectedObject.name.IndexOf("~");
			if(idx != -1) selName = selectedObject.name.Substring(idx+1,selectedObject.name.Length-(idx+1));
		}
		var answerIsCorrect = false;
		for(int i = 0; i < getCurrentQuestion().answers.Count; i++) {
			if(getCurrentQuestion().answers[i] == selName) answerIsCorrect = true;
		}
		if(answerIsCorrect) {
			giveFeedback(true);
			correctQuestions++;
		} else {
			// The try is used up before feedback, so the prompt shows the lowered count.
			remainingTries--;
			giveFeedback(false);
		}
	}
	public virtual void  giveFeedback( bool correctness) {
		showingFeedback = true;
		lastQuestionCorrect = correctness;
	}
	/// <summary>
	/// Treats each answer string as a key into gameobjectIDHash. It makes every visible object
	/// transparent, then shows and selects each answer object it finds. Answers with no matching
	/// object are skipped.
	/// </summary>
	public virtual void  selectCorrectAnswer() {
		GameObject curObj = null;
		
		refMan.selectionFunctions().deselectAll("placeholder");
		refMan.visibilityFunctions().transparentAllVisible();
		for(int i = 0; i < getCurrentQuestion().answers.Count; i++) {
			curObj = refMan.xmlFunctions().gameobjectIDHash[getCurrentQuestion().answers[i]] as GameObject;
			if(curObj != null) {
				refMan.visibilityFunctions().showObject(curObj);
				refMan.selectionFunctions().selectObject(curObj);
			}
		}
	}
	/// <summary>
	/// Increments before comparing. With 5 questions, the Next on the fifth makes questionIdx 5,
	/// which is at least 5, so the results screen replaces the quiz. Otherwise the timeline is
	/// started again for the new question.
	/// </summary>
	public virtual void  advanceQuestion() {
		questionIdx++;
		refMan.selectionFunctions().deselectAll("placeholder");
		showingFeedback = false;
		remainingTries = 3;
		sawAnswer = false;
		if(questionIdx >= chosenQuiz.questions.Count)  {
			showingFinalResults = true;
			quizInProgress = false;
		} else  refMan.timelineManager().StartCoroutine(refMan.timelineManager().initTimeline(chosenQuiz.timelineString));
	}
	/// <summary>
	/// Half-open bounds test in the GUI coordinates that OnGUI passes to BeginGroup. It always
	/// returns false when no question is on screen.
	/// </summary>
	public virtual bool  touchingQuizPanel( Vector2 coords) {
		var touching = false;
		if (quizInProgress && coords.x >= quizRect.x && coords.x < quizRect.x+quizRect.width && coords.y >= quizRect.y && coords.y < quizRect.y+quizRect.height) touching = true;
		return touching;
	}
	/// <summary>
	/// Swaps in the quiz skin, and restores vbSkin after drawing. The group makes every child Rect
	/// relative to quizRect, so the results screen also keeps the size that displayQuiz last gave
	/// it.
	/// </summary>
	public virtual void  OnGUI() {
		GUI.skin = refMan.guiMenu().quizSkin;
		GUI.BeginGroup(quizRect);
		if (quizInProgress) displayQuiz();
		else if(showingFinalResults) displayFinalResults();
		GUI.EndGroup();
		GUI.skin = refMan.guiMenu().vbSkin;
	}
	public virtual void  displayFinalResults() {
		GUI.Box(new Rect(0,0,quizRect.width,30 * refMan.guiMenu().guiModifier()), chosenQuiz.fullName, "QuizBar");
		GUI.Box(new Rect(0, 30 * refMan.guiMenu().guiModifier(), quizRect.width,140 * refMan.guiMenu().guiModifier()),String.Empty, "QuizBackground");
		GUI.Box(new Rect(0,35 * refMan.guiMenu().guiModifier(), quizRect.width,30 * refMan.guiMenu().guiModifier()), "You got " + correctQuestions + " of " + chosenQuiz.questions.Count + " questions correct.", "QuizText");
		if(GUI.Button(new Rect((quizRect.width - 110 * refMan.guiMenu().guiModifier())/2,65*refMan.guiMenu().guiModifier(),110 * refMan.guiMenu().guiModifier() ,30 * refMan.guiMenu().guiModifier()),"OK","QuizButton")) {
			// quizFlag is set after endQuiz because endQuiz clears it.
			endQuiz();
			refMan.guiMenu().quizFlag = true;
		}
	}
	public virtual void  displayQuiz() {
		// Recomputed every frame so the panel follows screen size. For example, with a modifier of
		// 1 on a 768-pixel-high screen it spans y 598 to 768 at full width.
		quizRect = new Rect(0, Screen.height - 170 * refMan.guiMenu().guiModifier(),Screen.width, 170 * refMan.guiMenu().guiModifier());
		
		QuizQuestion currentQuestion = getCurrentQuestion();
		GUI.Box(new Rect(0,0,quizRect.width,30 * refMan.guiMenu().guiModifier()), chosenQuiz.fullName, "QuizBar");
		// Drawn over the left end of the title bar, and one-based. questionIdx 0 shows "1 of N".
		GUI.Box(new Rect(0,0,70 * refMan.guiMenu().guiModifier(), 30 * refMan.guiMenu().guiModifier()), (questionIdx + 1) + " of " + chosenQuiz.questions.Count, "QuizBar");
		GUI.Box(new Rect(0, 30 * refMan.guiMenu().guiModifier(), quizRect.width,140 * refMan.guiMenu().guiModifier()),String.Empty, "QuizBackground");
		if(GUI.Button(new Rect(quizRect.width - 70 * refMan.guiMenu().guiModifier(),2 * refMan.guiMenu().guiModifier(),50 * refMan.guiMenu().guiModifier(), 26 * refMan.guiMenu().guiModifier()),"Quit","QuitButton")) {
			endQuiz();
			refMan.guiMenu().quizFlag = true;
		}
		// The y position of the correct/incorrect text. It moves to 103 whenever buttons occupy
		// the row at 65–95, which the text at 82 would overlap.
		var boxYOffset = 82 * refMan.guiMenu().guiModifier();
		if(showingFeedback) {
			GUI.Box(new Rect(0,35 * refMan.guiMenu().guiModifier(), quizRect.width,30 * refMan.guiMenu().guiModifier()), currentQuestion.prompt + " (" + remainingTries + " tries left)" , "QuizText");
			if(lastQuestionCorrect) {
				GUI.Box (new Rect((quizRect.width - 150*refMan.guiMenu().guiModifier())/2,boxYOffset,150 * refMan.guiMenu().guiModifier(),35 * refMan.guiMenu().guiModifier()),"That is correct." , "QuizText");
				if(GUI.Button(new Rect((quizRect.width - 110 * refMan.guiMenu().guiModifier())/2,130*refMan.guiMenu().guiModifier(),110 * refMan.guiMenu().guiModifier(),30 * refMan.guiMenu().guiModifier()) ,"Next","QuizButton")) advanceQuestion();
			} else {
				// With tries left and the answer not yet shown, Highlight and Try Again sit 60
				// scaled units either side of centre. Highlight sets tries to 0, so the question
				// can no longer be retried.
				if(remainingTries > 0) {
					if(!sawAnswer) {
						if(GUI.Button(new Rect((quizRect.width - 110 * refMan.guiMenu().guiModifier())/2-(60 * refMan.guiMenu().guiModifier()),65*refMan.guiMenu().guiModifier(),110 * refMan.guiMenu().guiModifier() ,30 * refMan.guiMenu().guiModifier()),"Highlight","QuizButton")) {
							remainingTries = 0;
							selectCorrectAnswer(); 
							sawAnswer = true;
						}
						if(GUI.Button(new Rect((quizRect.width - 110 * refMan.guiMenu().guiModifier())/2+(60*refMan.guiMenu().guiModifier()),65*refMan.guiMenu().guiModifier(),110 * refMan.guiMenu().guiModifier() ,30 * refMan.guiMenu().guiModifier()),"Try Again","QuizButton")) showingFeedback = false;
					} else {
						if(GUI.Button(new Rect((quizRect.width - 110 * refMan.guiMenu().guiModifier())/2,65*refMan.guiMenu().guiModifier(),110 * refMan.guiMenu().guiModifier() ,30 * refMan.guiMenu().guiModifier()),"Try Again","QuizButton")) showingFeedback = false;
					}
					boxYOffset = 103 * refMan.guiMenu().guiModifier();
				} else {
					if(!sawAnswer) {
						if(GUI.Button(new Rect((quizRect.width - 110 * refMan.guiMenu().guiModifier())/2,65*refMan.guiMenu().guiModifier(),110 * refMan.guiMenu().guiModifier() ,30 * refMan.guiMenu().guiModifier()),"Highlight","QuizButton")) {
							remainingTries = 0;
							selectCorrectAnswer(); 
							sawAnswer = true;
						}
						boxYOffset = 103 * refMan.guiMenu().guiModifier();
					}
				}
				if(!sawAnswer) GUI.Box (new Rect((quizRect.width - 150*refMan.guiMenu().guiModifier())/2,boxYOffset,150 * refMan.guiMenu().guiModifier(),35 * refMan.guiMenu().guiModifier()),"That is incorrect." , "QuizText");
				// Next is always drawn after a wrong answer, so the question can be skipped
				// whether or not the answer was revealed.
				if(GUI.Button(new Rect((quizRect.width - 110 * refMan.guiMenu().guiModifier())/2,130*refMan.guiMenu().guiModifier(),110 * refMan.guiMenu().guiModifier(),30 * refMan.guiMenu().guiModifier()) ,"Next","QuizButton")) advanceQuestion();
			}
		} else {
			GUI.Box(new Rect(0,35 * refMan.guiMenu().guiModifier(),quizRect.width,30 * refMan.guiMenu().guiModifier()), currentQuestion.prompt + " (" + remainingTries + " tries left)", "QuizText");
			if(GUI.Button(new Rect((quizRect.width - 110 * refMan.guiMenu().guiModifier())/2,65*refMan.guiMenu().guiModifier(),110 * refMan.guiMenu().guiModifier(),30 * refMan.guiMenu().guiModifier()) ,"Submit","QuizButton")) gradeCurrentQuestion();
		}
	}
	/// <summary>
	/// Draws inside insidePlacementRect with GUILayout. With more than 36 quizzes it splits them
	/// into two pages: page one covers indices 0–35 and page two covers 36 onward. Starting from
	/// index 0, the rows come out as 8, then 2, then 9, then 8 at a time.
	/// </summary>
	public virtual void  showQuizThumbs() {
		GUI.BeginGroup(refMan.guiMenu().insidePlacementRect);
		var markerWidth = 0;
		var markerMarginV = 0;
		var markerMarginTop = 0;
		var thumbPath = String.Empty;
		var band = 0;
		rowCount = 8;
		// Horizontal gap: the width of the largest 4:3 area, minus 576, split into 9 gaps and
		// capped at 48. At 1024x768 this gives (1024-576)/9 = 49.8, which is capped to 48.
		markerWidth = (int) Mathf.Min(48, (Mathf.Min(Screen.width, 1024f * Screen.height / 768f) - 576) / 9f);
		// Vertical gap between rows, capped at 20. At 1024x768 it is (768-(459+229))/4 = 20.
		markerMarginV = (int) Mathf.Min(20,(Mathf.Min(Screen.height, 768f * Screen.width / 1024f) - (459 + (229 * Screen.height / 768f)))/4);
		markerMarginTop = (int) (35 * refMan.guiMenu().scaleMod);
		// Either the edge arrow or the top-bar text flips the page.
		if(quizviews.Count > 36) {
			if(qvStart == 0) {
				if(GUI.Button (new Rect(Screen.width - 30 * refMan.guiMenu().guiModifier(), (Screen.height - 75 * refMan.guiMenu().guiModifier())/2, 30 * refMan.guiMenu().guiModifier(), 75 * refMan.guiMenu().guiModifier()), String.Empty, "quickviewsNext")
				   || GUI.Button (new Rect(Screen.width - 120 * refMan.guiMenu().guiModifier(), 0, 100 * refMan.guiMenu().guiModifier(), 43 * refMan.guiMenu().guiModifier()), "Go to Page 2 >", "topBarText"
				)) {
					Debug.Log ("NEXT!");
					qvStart = 36;
				} 
				qvEnd = 36;
			} else {
				if(GUI.Button (new Rect(Screen.width - 30 * refMan.guiMenu().guiModifier(), (Screen.height - 75 * refMan.guiMenu().guiModifier())/2, 30 * refMan.guiMenu().guiModifier(), 75 * refMan.guiMenu().guiModifier()), String.Empty, "quickviewsPrev")
				   || GUI.Button (new Rect(Screen.width - 131 * refMan.guiMenu().guiModifier(), 0, 110 * refMan.guiMenu().guiModifier(), 43 * refMan.guiMenu().guiModifier()), "< Back to Page 1", "topBarText")
				) {
					Debug.Log ("PREV!");
					qvStart = 0;
				} 
				qvEnd = quizviews.Count;
			}
		} else {
			qvStart = 0; 
			qvEnd = quizviews.Count;
		}
		int qCount = qvStart;
		band=0;
		// qvEnd is where the page ends: 36 on page one, else the full count.
		for (var j = qvStart; j < qvEnd; j++) {
			// Fixed gap before the first row, leaving room for the section headings drawn at the
			// end.
			if(j == qvStart) {
				GUILayout.BeginVertical();
				GUILayout.Space(110 * refMan.guiMenu().scaleMod);
				GUILayout.EndVertical();
			}
			// At the start of each row, a vertical margin comes first: markerMarginTop for the
			// first row and markerMarginV after that. A left margin of markerWidth follows, and
			// every other thumbnail is preceded by the same gap.
			if((qCount % rowCount) == 0) {
				if(j != qvStart) {
					GUILayout.BeginVertical();
					GUILayout.Space (markerMarginV);
					GUILayout.EndVertical();
				} else {
					GUILayout.BeginVertical();
					GUILayout.Space (markerMarginTop);
					GUILayout.EndVertical();
				}
				GUILayout.BeginHorizontal();
				GUILayout.Space (markerWidth);
			} else GUILayout.Space (markerWidth);
			String resPath = null;
			if (refMan.guiMenu().usingiPad2()) resPath = "quickviews/Quiz_thumb_";
			else resPath = "quickviews_hd/Quiz_thumb_";
			// Pads numbers to two digits: j=4 loads image "05" and j=11 loads "12".
			if(j >= 9) thumbPath = resPath + (j + 1);
			else thumbPath = resPath + "0" + (j + 1);
			Texture2D levelImg = Resources.Load(thumbPath) as Texture2D;
			
			if(GUILayout.Button(new GUIContent(quizviews[j].shortName, levelImg),"quickviewsThumb", GUILayout.Width(72 * refMan.guiMenu().guiModifier()),GUILayout.Height (100 * refMan.guiMenu().guiModifier()))) 
			{
				startQuiz(quizviews[j]);
				refMan.guiMenu().destroyBgImages();
			}
			// Rows are closed here except in band 1, whose single row of nine is closed by the
			// band switch below.
			if (band != 1 && (qCount % rowCount == rowCount - 1 || j == quizviews.Count - 1)) 	GUILayout.EndHorizontal();
			qCount++;
			// Row widths change after the first ten thumbnails (rows of 9 from there) and again
			// after nine more (back to rows of 8); band tracks which of the three bands is being laid
			// out.
			if(band == 0) { // change row count for UIPad2
				if(qCount == 10) {
					band = 1;
					qCount = 0;
					rowCount = 9;
					// Band 1 narrows the gap by 12 scaled units so nine thumbnails fit in a row.
					// The gap is restored when band 2 begins.
					markerWidth = (int) (markerWidth - 12 * refMan.guiMenu().scaleMod);
					GUILayout.EndHorizontal();
					GUILayout.BeginVertical();
					GUILayout.Space (25);
					GUILayout.EndVertical();
				}
			} else if(band == 1 && qCount == 9) {
				band = 2;
				qCount = 0;
				rowCount = 8;
				markerWidth = (int) (markerWidth + 12 * refMan.guiMenu().scaleMod);
				GUILayout.EndHorizontal();
				GUILayout.BeginVertical();
				GUILayout.Space (25);
				GUILayout.EndVertical();
			}
			levelImg = null;
		}
		// Section headings sit at fixed scaled positions, regardless of how many quizzes were laid
		// out.
		GUI.Box(new Rect(20*refMan.guiMenu().scaleMod, 66 * refMan.guiMenu().scaleMod, Screen.width, 30 * refMan.guiMenu().guiModifier()), "Quiz: Review Anatomy", "quizSectionText");
		GUI.Box(new Rect(20*refMan.guiMenu().scaleMod, 104 * refMan.guiMenu().scaleMod, Screen.width, 30 * refMan.guiMenu().guiModifier()), "Systemic Arteries", "quizSectionText");
		GUI.Box(new Rect(20*refMan.guiMenu().scaleMod, 370 * refMan.guiMenu().scaleMod, Screen.width, 30 * refMan.guiMenu().guiModifier()), "Systemic Veins", "quizSectionText");
		GUI.Box(new Rect(20*refMan.guiMenu().scaleMod, 516 * refMan.guiMenu().scaleMod, Screen.width, 30 * refMan.guiMenu().guiModifier()), "Heart & Pulmonary Circulation", "quizSectionText");
		GUI.EndGroup();
	}
	public virtual void  Update() {
	}
}
