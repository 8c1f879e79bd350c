/*
 * Sets up the anatomy scene each time a level loads and tears it down on request. Awake caches
 * sibling components by type name, plus the load bar and the "Anatomy" root. OnLevelWasLoaded
 * empties the lookup tables held by Main_VB, XMLFunctions and SearchFunctions, registers exception
 * objects by name, reparents the loaded "component" object under the Anatomy root, runs xmlGen and
 * starts the timeline. initColors and initIndividualColor give objects colours from the running
 * colorCount counter, record them in Main_VB.colorHash and retag them; saveMaterials keeps their
 * materials across loads. prepareToDie disables drawing, destroys the scene over two frames, then
 * notifies the hosting page.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class LoadingFunctions : MonoBehaviour
{
	/// <summary>
	/// Fetched by type name from this GameObject in Awake; the methods below dereference them
	/// without null checks.
	/// </summary>
	private Main_VB mainScriptReference;
	private XMLFunctions xmlFunctionsReference;
	private VisibilityFunctions visibilityFunctionsReference;
	private LabelFunctions labelFunctionsReference;
	private CameraFunctions cameraFunctionsReference;
	private UtilityFunctions utilityFunctionsReference;
	private TimelineManagerFunctions timelineManagerFunctionsReference;
	private CannedAnimationFunctions cannedAnimationFunctionsReference;
	/// <summary>
	/// Lives on the "systemLoadBarFill" object rather than on this one; OnLevelWasLoaded checks it
	/// for null before use.
	/// </summary>
	private systemLoadingBar systemLoadingBarReference;
	private SearchFunctions searchFunctionsReference;
	/// <summary>
	/// Root of the anatomy hierarchy, found by the name "Anatomy" in Awake; the loaded "component"
	/// object is parented under it and it is the argument to xmlGen.
	/// </summary>
	public GameObject sceneA;
	/// <summary>
	/// Set once by prepareToDie so later calls do nothing; nothing here resets it.
	/// </summary>
	private bool tryingToDie;
	public Transform circulatorySystem;
	
	/// <summary>
	/// Filled on a level-1 load only when "Veins#dummy~000365" is found; otherwise they keep their
	/// previous values.
	/// </summary>
	public Transform veinsA;
	public Transform veinsB;
	public Transform arteriesA;
	public Transform arteriesB;
	
	/// <summary>
	/// Last colour computed by the colour setup, each a multiple of 15 from 0 to 240.
	/// </summary>
	public float redComponent;
	public float blueComponent;
	public float greenComponent;
	
	/// <summary>
	/// The same components scaled to 0..1 and rounded to six decimals, as passed to Color.
	/// </summary>
	public float redFloat;
	public float blueFloat;
	public float greenFloat;
	
	/// <summary>
	/// Counter behind the colour encoding; reset to 10 on each level load and incremented before
	/// use, so the first object coloured after a load gets count 11.
	/// </summary>
	public int colorCount;
	
	/// <summary>
	/// Set by loadStreamLvl so its body runs at most once.
	/// </summary>
	public bool loadedSceneA;
	public Animation cannedAnimation;
	
	public virtual void Awake()
	{
		// GetComponent with a string returns Component, so each result is cast; a component
		// missing from this GameObject leaves the field null.
		mainScriptReference = ((Main_VB)GetComponent("Main_VB"));
		xmlFunctionsReference = ((XMLFunctions)GetComponent("XMLFunctions"));
		visibilityFunctionsReference = ((VisibilityFunctions)GetComponent("VisibilityFunctions"));
		labelFunctionsReference = ((LabelFunctions)GetComponent("LabelFunctions"));
		cameraFunctionsReference = ((CameraFunctions)GetComponent("CameraFunctions"));
		utilityFunctionsReference = ((UtilityFunctions)GetComponent("UtilityFunctions"));
		timelineManagerFunctionsReference = ((TimelineManagerFunctions)GetComponent("TimelineManagerFunctions"));
		cannedAnimationFunctionsReference = ((CannedAnimationFunctions)GetComponent("CannedAnimationFunctions"));
		searchFunctionsReference = ((SearchFunctions)GetComponent("SearchFunctions"));
		// GameObject.Find returns only active objects, so systemLoadBarFill and Anatomy must be
		// active when Awake runs.
		GameObject loadBarFill = GameObject.Find("systemLoadBarFill");
		systemLoadingBarReference = ((systemLoadingBar)loadBarFill.GetComponent("systemLoadingBar"));
		sceneA = GameObject.Find("Anatomy");
	}

	/// <summary>
	/// Appends a whole ExceptionList group to Main_VB.exceptionObjectLists without checking for
	/// duplicates.
	/// </summary>
	public virtual void  addExceptionList(ExceptionList newList)
	{
		mainScriptReference.exceptionObjectLists.Add(newList);
	}

	/// <summary>
	/// Coroutine that, when build index 2 can be streamed and it has not run before, marks the load
	/// bar initialized and sets loadedSceneA, then yields one frame.
	/// </summary>
	public virtual IEnumerator  loadStreamLvl()
	{
		if (!(loadedSceneA) && Application.CanStreamedLevelBeLoaded(2))
		{
			systemLoadingBarReference.initialized = true;
			loadedSceneA = true;
			yield return null;
		}
	}

	/// <summary>
	/// Looks up the object by its full name and stores the GameObject itself in
	/// Main_VB.exceptionObjects; a name with no active match is only logged.
	/// </summary>
	public virtual void  addException(string objName)
	{
		GameObject go = GameObject.Find(objName);
		if (go != null)
		{
			mainScriptReference.exceptionObjects.Add(go);
		}
		else
		{
			Debug.Log(objName + " does not exist; no exception added.");
		}
	}

	/// <summary>
	/// Puts each listed object that exists on a layer: names from the first list go to layer 11,
	/// names from the second to layer 10. Names not present in the loaded scene are skipped, so
	/// both lists can be run whichever model is loaded.
	/// </summary>
	public virtual void  initializeMaleFemale()
	{
		string[] femaleMaterials = new string[]{"Ureter, L#Female~001582", "Ureter, R#Female~001575", "Bladder#Female~001568", "Urethra#Female~001567", "Genitalia#Freeze Female~001445", "Mammary glands (breast tissue)#Freeze Female~001473", "Genitofemoral, genital branch, L#Female~002004", "Genitofemoral, genital branch, R#Female~002035", "Gonadal (ovarian), L#FemaleArtery~002259", "Gonadal (ovarian), L#Female~000368", "Gonadal (ovarian), R#FemaleArtery~002260", "Gonadal (ovarian), R#Female~000378", "Ilioinguinal, L#Female~002001", "Ilioinguinal, R#Female~002032", "Internal pudendal, L#Female~002216", "Internal pudendal, L#Female~000559", "Internal pudendal, R#Female~002215", "Internal pudendal, R#Female~000571", "Levator ani, part (puborectalis and pubococcygeus) and prerectal fibers, L#Female~1000465", "Levator ani, part (puborectalis and pubococcygeus) and prerectal fibers, R#Female~1000468", "Pudendal, L#Female~001987", "Pudendal, R#Female~002018", "Female (skin) foot, L#~020336", "Female (skin) foot, R#~020335", "Female (skin) hair, L#~020329", "Female (skin) hair, R#~020338", "Female (skin) hand, L#~020337", "Female (skin) hand, R#~020334", "Female (skin) head, L#~020330", "Female (skin) head, R#~020331", "Female (skin) leg, lower, L#~020327", "Female (skin) leg, lower, R#~020328", "Female (skin) leg, upper, L#~020326", "Female (skin) leg, upper, R#~020323", "Female (skin) neck, L#~020332", "Female (skin) neck, R#~020333", "Female (skin) pelvis, L#~020321", "Female (skin) pelvis, R#~020322", "Female (skin) shoulder and arm, L#~020324", "Female (skin) shoulder and arm, R#~020325", "Female (skin) torso, L#~020320", "Female (skin) torso, R#~020339", "Uterine branch of lymph vessels, R#Female~020028", "Uterine branch of lymph vessels, L#Female~020083", "Interpectoral lymph vessels, L#Female~020132", "Interpectoral lymph vessels, R#Female~020209", "Branches of parasternal, L#Female~020133", "Branches of parasternal, R#Female~020208", "Anterior axillary (pectoral) lymph vessels, L#Female~020131", "Anterior axillary (pectoral) lymph vessels, R#Female~020210"};
		string[] maleMaterials = new string[]{"Ureter, L#Male~001561", "Ureter, R#Male~001554", "Bladder#Male~001566", "Urethra#Male dummy~001562", "Genitalia#Male Freeze Dummy~001416", "Anterior scrotal (branch of ilioinguinal), L#Male~002014", "Anterior scrotal (branch of ilioinguinal), R#Male~002061", "Bulbospongiosus, L#Male~100067", "Bulbospongiosus, R#Male~100068", "Bulbourethral (Cowper's) glands#Male Freeze Dummy~001424", "Deep artery of the penis, L#Male~000095", "Deep artery of the penis, R#Male~000081", "Deep dorsal vein (of the penis)#Male~002230", "Dorsal artery of the penis, L#Male~000094", "Dorsal artery of the penis, R#Male~000080", "Dorsal penile nerve (branch of pudendal), L#Male~002013", "Dorsal penile nerve (branch of pudendal), R#Male~002060", "Genitofemoral, genital branch, L#Male~002011", "Genitofemoral, genital branch, R#Male~002059", "Gonadal (testicular, internal spermatic), L#MaleArtery~000028", "Gonadal (testicular, internal spermatic), L#Male~002217", "Gonadal (testicular, internal spermatic), R#MaleArtery~000035", "Ilioinguinal, L#Male~002012", "Ilioinguinal, R#Male~002058", "Internal pudendal, L#Male~000096", "Internal pudendal, L#Male~002226", "Internal pudendal, R#Male~000082", "Internal pudendal, R#Male~002227", "Ischiocavernosus, L#Male~1000224", "Ischiocavernosus, R#Male~1000225", "Levator ani, part (puborectalis and pubococcygeus) and prerectal fibers, L#Male~1000240", "Levator ani, part (puborectalis and pubococcygeus) and prerectal fibers, R#Male~1000241", "Pudendal, L#Male~002231", "Pudendal, R#Male~002232", "Superficial dorsal vein (of the penis)#Male~002229", "Gonadal (testicular, internal spermatic), R#Male~002220", "Male (skin) foot, L#~020352", "Male (skin) foot, R#~020345", "Male (skin) hand, L#~020357", "Male (skin) hand, R#~020344", "Male (skin) head, L#~020350", "Male (skin) head, R#~020347", "Male (skin) leg, lower, L#~020353", "Male (skin) leg, lower, R#~020346", "Male (skin) leg, upper, L#~020356", "Male (skin) leg, upper, R#~020341", "Male (skin) neck, L#~020351", "Male (skin) neck, R#~020348", "Male (skin) pelvis, L#~020349", "Male (skin) pelvis, R#~020343", "Male (skin) penis, L#~020355", "Male (skin) penis, R#~020342", "Male (skin) shoulder and arm, L#~020354", "Male (skin) shoulder and arm, R#~020340", "Male (skin) torso, L#~020358", "Male (skin) torso, R#~020359", "Testis and epididymis lymph vessels, L#Male~020419", "Testis and epididymis lymph vessels, R#Male~020080", "Superficial lymph vessels from the penis, L#Male~020219", "Superficial lymph vessels from the penis, R#Male~020079", "Interpectoral lymph vessels, R#Male~020206", "Interpectoral lymph vessels, L#Male~020128", "Gonadal lymph vessel R#Male~020027", "Gonadal lymph vessel L#Male~020084", "Collecting lymph vessels from glans penis, R#Male~020081", "Collecting lymph vessels from glans penis, L#Male~020222", "Branches of parasternal, R#Male~020205", "Branches of parasternal, L#Male~020129", "Anterior axillary (pectoral) lymph vessels, R#Male~020204", "Anterior axillary (pectoral) lymph vessels, L#Male~020127"};
		int i = 0;
		GameObject fullModel = null;
		for (i = 0; i < femaleMaterials.Length; i++)
		{
			fullModel = GameObject.Find(femaleMaterials[i]);
			if (fullModel != null)
			{
				utilityFunctionsReference.setLayer(fullModel, 11);
			}
		}
		for (i = 0; i < maleMaterials.Length; i++)
		{
			fullModel = GameObject.Find(maleMaterials[i]);
			if (fullModel != null)
			{
				utilityFunctionsReference.setLayer(fullModel, 10);
			}
		}
	}

	/// <summary>
	/// Unity passes the build index; it is decremented first, so level 1 here is build index 2 and
	/// the second branch covers build indices 3 to 24. Any other index only updates the loading
	/// bar, the spinner pref and colorCount.
	/// </summary>
	public virtual void  OnLevelWasLoaded(int level)
	{
		level--;
		Debug.Log("LOADED: " + level);
		if (systemLoadingBarReference != null)
		{
			systemLoadingBarReference.loadedFirstScene = true;
		}
		GameObject sendTo = null;
		PlayerPrefs.SetInt("_vb_showSpinner", -1);
		// PlayerPrefs.GetInt returns 0 for a missing key; loadContent is read only by the second
		// branch.
		int loadContent = PlayerPrefs.GetInt("_load_content");
		// Reset before either branch so colours assigned after this load start again from count
		// 11.
		colorCount = 10;
		if (level == 1)
		{
			Debug.Log("Adding Exception Objects");
			// Tables from the previous level are emptied before anything is registered, so the
			// addException calls below refill exceptionObjects from an empty list.
			mainScriptReference.exceptionObjects.Clear();
			mainScriptReference.exceptionObjects.TrimExcess();
			mainScriptReference.exceptionObjectLists.Clear();
			mainScriptReference.exceptionObjectLists.TrimExcess();
			mainScriptReference.duplicateObjects.Clear();
			xmlFunctionsReference.gamObjHash.Clear();
			xmlFunctionsReference.shaderHash.Clear();
			xmlFunctionsReference.gameobjectIDHash.Clear();
			mainScriptReference.colorHash.Clear();
			searchFunctionsReference.ClearArrays();
			// Forces a collection right after the cleared tables drop their references, before the
			// new scene's tables are built.
			GC.Collect();
			// Level-1 exceptions use full object names including the #...~id suffix; each must be
			// active now or it is only logged.
			addException("Heart, front (sternocostal surface)#dummyHeart~000697");
			addException("Heart, back (diaphragmatic surface)#dummyHeart~000682");
			addException("Mitral (bicuspid) valve#dummyHeart~000677");
			addException("Tricuspid valve#dummyHeart~000676");
			addException("Left ventricle, diaphragmatic surface#back portion dummyHeart~000687");
			addException("Right ventricle, diaphragmatic surface#back dummyHeart~000691");
			addException("Right ventricle, sternocostal surface#dummyHeart~000700");
			addException("Left ventricle, sternocostal surface#dummyHeart~000702");
			addException("Liver, right lobe#dummyDigestive~001339");
			addException("Ligaments of the liver#dummyDigestive~001331");
			addException("Gall bladder#dummyDigestive~001303");
			addException("Stomach, back (cut)#dummyDigestive~001265");
			addException("Lung, R#dummy~001396");
			addException("Lung, L#dummy~001403");
			
			addException("Uterus, regional#dummy Female~001459");
			addException("External genitalia (vulva)#Freeze Female~001446");
			
			//Skull Bones
			addException("Frontal#dummy~001096");
			addException("Occipital#dummy~001121");
			addException("Temporal, R#dummy~001111");
			addException("Temporal, L#dummy~001101");
			addException("Ethmoid#dummy~001134");
			addException("Sphenoid#dummy~001142");
			addException("Mandible#dummy~001088");
			addException("Maxilla, L#~001063");
			addException("Maxilla, R#~001078");
			addException("Zygomatic, L#~001072");
			addException("Zygomatic, R#~001085");
			addException("Hip bones (innominate bones, os coxae), L#dummy~001002");
			addException("Hip bones (innominate bones, os coxae), R#dummy~001009");
			
			//Large Intestine
			addException("Ascending colon#dummy~001284");
			addException("Descending colon#dummy~001287");
			addException("Sigmoid colon#dummy~001290");
			addException("Transverse colon#dummy~001281");
			addException("Cecum (intestinum caecum)#dummy~001296");
			
			//Brain
			addException("Cerebellum, right side#dummy~002182");
			addException("Cerebellum, left side#dummy~002191");
			addException("Cerebrum, R#dummy~002137");
			addException("Cerebrum, L#dummy~002124");
			// Runs after the exception names are registered and before xmlGen.
			initializeMaleFemale();
			// Only the first vein name is tested; the three lookups after it are made inside the
			// same check.
			if (GameObject.Find("Veins#dummy~000365") != null)
			{
				veinsA = GameObject.Find("Veins#dummy~000365").transform;
				veinsB = GameObject.Find("Veins#dummyVeins#~000715").transform;
				arteriesA = GameObject.Find("Arteries#dummyArteries#~000021").transform;
				arteriesB = GameObject.Find("Arteries#dummyArteries#~000708").transform;
			}
			if (GameObject.Find("Circulatory (Cardiovascular) System#dummy~000001") != null)
			{
				circulatorySystem = GameObject.Find("Circulatory (Cardiovascular) System#dummy~000001").transform;
			}
			GameObject oropharynxRespiratory = GameObject.Find("Oropharynx* (see also: respiratory system)#~001255");
			GameObject laryngopharynxRespiratory = GameObject.Find("Laryngopharynx* (see also: respiratory system)#~001250");
			GameObject oropharynxDigestive = GameObject.Find("Oropharynx* (see also: digestive system)#~001376");
			GameObject laryngopharynxDigestive = GameObject.Find("Laryngopharynx* (see also: digestive system)#~001377");
			// Links the respiratory and digestive copies of the oropharynx and laryngopharynx in
			// both directions, keyed by each Transform's instance ID, so either copy maps to its
			// twin.
			if (oropharynxRespiratory != null)
			{
				mainScriptReference.duplicateObjects[oropharynxDigestive.transform.GetInstanceID()] = oropharynxRespiratory;
				mainScriptReference.duplicateObjects[laryngopharynxDigestive.transform.GetInstanceID()] = laryngopharynxRespiratory;
				mainScriptReference.duplicateObjects[oropharynxRespiratory.transform.GetInstanceID()] = oropharynxDigestive;
				mainScriptReference.duplicateObjects[laryngopharynxRespiratory.transform.GetInstanceID()] = laryngopharynxDigestive;
			}
			// The loaded object named "component" is made a child of sceneA before xmlGen(sceneA)
			// runs; search terms are reset before xmlGen and search is initialized after it.
			sendTo = GameObject.Find("component");
			sendTo.transform.parent = sceneA.transform;
			searchFunctionsReference.resetSearchTerms();
			xmlFunctionsReference.xmlGen(sceneA);
			searchFunctionsReference.initialize();
			// The coroutine is started on the timeline component, so it runs under that component
			// rather than this one.
			timelineManagerFunctionsReference.StartCoroutine(timelineManagerFunctionsReference.initTimeline(""));
		}
		else if (level > 1 && level < 24)
		{
			// Same reset as the level-1 branch, so each of these levels starts from empty tables.
			mainScriptReference.exceptionObjects.Clear();
			mainScriptReference.exceptionObjects.TrimExcess();
			mainScriptReference.exceptionObjectLists.Clear();
			mainScriptReference.exceptionObjectLists.TrimExcess();
			mainScriptReference.duplicateObjects.Clear();
			xmlFunctionsReference.gamObjHash.Clear();
			xmlFunctionsReference.shaderHash.Clear();
			xmlFunctionsReference.gameobjectIDHash.Clear();
			mainScriptReference.colorHash.Clear();
			searchFunctionsReference.ClearArrays();
			GC.Collect();
			// These levels use shorter object names; besides single exceptions, two ExceptionList
			// groups are registered below.
			addException("Tricuspid valve");
			addException("Mitral (bicuspid) valve");
			addException("Aortic valve");
			addException("Pulmonary valve");
			addException("Heart Cap Front");
			addException("Group Heart Front Ventricle");
			addException("*Group Heart Front Ventricle");
			addException("Mandible#dummy~001088");
			addException("Maxilla, L#Group");
			addException("Maxilla, R#Group");
			addException("Zygomatic, R#~001085");
			addException("Zygomatic, L#~001072");
			
			addException("Artery#Micro");
			addException("Vein#Micro");
			// Each ExceptionList is added to Main_VB as one unit; a fresh instance is made for the
			// second group so the first, already in the list, is not altered.
			ExceptionList globalExceptionList = new ExceptionList();
			globalExceptionList.addExceptionObject("Heart, diaphragmatic surface#~000683");
			globalExceptionList.addExceptionObject("Left ventricle#chamber");
			globalExceptionList.addExceptionObject("Right ventricle#chamber");
			globalExceptionList.addExceptionObject("Interventricular septum#back surface~002614");
			globalExceptionList.addExceptionObject("Moderator band (septomarginal trabecula)#~000696");
			globalExceptionList.addExceptionObject("Conus arteriosus#~000684");
			globalExceptionList.addExceptionObject("Papillary muscles");
			globalExceptionList.addExceptionObject("Myocardium#back portion~000686");
			globalExceptionList.addExceptionObject("Right ventricle#back portion~000692");
			globalExceptionList.addExceptionObject("Left ventricle#back portion~000688");
			globalExceptionList.addExceptionObject("Septum");
			
			addExceptionList(globalExceptionList);
			globalExceptionList = new ExceptionList();
			globalExceptionList.addExceptionObject("Group Heart Front Ventricle");
			globalExceptionList.addExceptionObject("*Group Heart Front Ventricle");
			globalExceptionList.addExceptionObject("Myocardium#front surface~000699");
			globalExceptionList.addExceptionObject("Interventricular septum#front surface~000704");
			globalExceptionList.addExceptionObject("Anterior interventricular branch (left anterior descending) of left coronary artery#~000712");
			globalExceptionList.addExceptionObject("Great cardiac (anterior interventricular) vein#Coronay vein~000717");
			globalExceptionList.addExceptionObject("Anterior cardiac veins of right ventricle#Coronary vein~000720");
			globalExceptionList.addExceptionObject("Anterior artery of right ventricle#~020246");
			globalExceptionList.addExceptionObject("Great cardiac (anterior interventricular) vein#Coronay vein~000717");
			globalExceptionList.addExceptionObject("Anterior interventricular branch (left anterior descending) of left coronary artery#~000712");
			globalExceptionList.addExceptionObject("Anterior artery of right ventricle#~020246");
			globalExceptionList.addExceptionObject("Anterior cardiac veins of right ventricle#Coronary vein~000720");
			addExceptionList(globalExceptionList);
			// The loaded content must expose an active object named "component"; it is reparented
			// and moved before xmlGen.
			sendTo = GameObject.Find("component");
			sendTo.transform.parent = sceneA.transform;
			//Keep the animation at the position at which it was exported
			sendTo.transform.position = sceneA.transform.position;
			xmlFunctionsReference.xmlGen(sceneA);
			// myAnimation comes from the component, its length then from the cameraRail animation's
			// states, or from component/animation, its length then from its own states. Each state
			// overwrites the value, so the last state's length is kept.
			if (sendTo.animation != null)
			{
				cannedAnimationFunctionsReference.myAnimation = sendTo.animation;
				IEnumerator stateEnumerator = UnityRuntimeServices.GetEnumerator(GameObject.Find("component/cameraRail").animation);
				while (stateEnumerator.MoveNext())
				{
					// Iterating an Animation yields its AnimationState objects; Coerce casts each
					// element to AnimationState.
					AnimationState state = ((AnimationState)Boo.Lang.Runtime.RuntimeServices.Coerce(stateEnumerator.Current, typeof(AnimationState)));
					cannedAnimationFunctionsReference.myAnimationLength = state.length;
					UnityRuntimeServices.Update(stateEnumerator, state);
				}				
				// Play-once and no autoplay are set only in this branch; the component/animation
				// branch below leaves those settings as they are. gotoAndStop("0.0") then holds
				// the animation at time zero.
				cannedAnimationFunctionsReference.myAnimation.wrapMode = WrapMode.Once;
				cannedAnimationFunctionsReference.myAnimation.playAutomatically = false;
				cannedAnimationFunctionsReference.gotoAndStop("0.0");
			}
			else
			{
				GameObject animationTarget = GameObject.Find("component/animation");
				if (animationTarget != null)
				{
					if (animationTarget.animation != null)
					{
						cannedAnimationFunctionsReference.myAnimation = animationTarget.animation;
						IEnumerator stateEnumerator = UnityRuntimeServices.GetEnumerator(animationTarget.animation);
						while (stateEnumerator.MoveNext())
						{
							AnimationState state = ((AnimationState)Boo.Lang.Runtime.RuntimeServices.Coerce(stateEnumerator.Current, typeof(AnimationState)));
							cannedAnimationFunctionsReference.myAnimationLength = state.length;
							UnityRuntimeServices.Update(stateEnumerator, state);
						}
						cannedAnimationFunctionsReference.gotoAndStop("0.0");
					}
				}
			}
			// Independently of the branches above, cameraRail's Animation becomes cameraAnimation;
			// its state lengths are only logged and do not change myAnimationLength.
			GameObject cameraRail = GameObject.Find("component/cameraRail");
			if ((cameraRail != null) && (cameraRail.animation) != null)
			{
				cannedAnimationFunctionsReference.cameraAnimation = cameraRail.animation;
				IEnumerator stateEnumerator = UnityRuntimeServices.GetEnumerator(cameraRail.animation);
				while (stateEnumerator.MoveNext())
				{
					AnimationState cameraState = ((AnimationState)Boo.Lang.Runtime.RuntimeServices.Coerce(stateEnumerator.Current, typeof(AnimationState)));
					Debug.Log("Camera Animation length: " + cameraState.length);
					UnityRuntimeServices.Update(stateEnumerator, cameraState);
				}
				cannedAnimationFunctionsReference.gotoAndStop("0.0");
			}
			// In movie mode the length is forced to 1 whatever the states gave.
			if (timelineManagerFunctionsReference.movieModeOn)
			{
				cannedAnimationFunctionsReference.myAnimationLength = 1;
			}
			Debug.Log("Animation length: " + cannedAnimationFunctionsReference.myAnimationLength);
			// A negative stored _load_content keeps the timeline from starting; 0, which includes
			// an unset key, and positive values start it.
			if (loadContent >= 0)
			{
				timelineManagerFunctionsReference.StartCoroutine(timelineManagerFunctionsReference.initTimeline(""));
			}
		}
	}

	/// <summary>
	/// For each object tagged "secretObject" by the colour setup, marks every material of its
	/// renderer with DontDestroyOnLoad so those materials survive the next scene load, then retags
	/// the object "solidObject" so a second call skips it. renderer.materials returns the
	/// renderer's own material instances, and those are what are kept.
	/// </summary>
	public virtual void  saveMaterials()
	{
		GameObject[] vbObjectsA = GameObject.FindGameObjectsWithTag("secretObject");
		foreach (GameObject sObj in vbObjectsA)
		{
			if (sObj.renderer != null)
			{
				foreach (Material material in sObj.renderer.materials)
				{
					DontDestroyOnLoad(material);
				}
			}
			sObj.tag = "solidObject";
		}
	}

	/// <summary>
	/// Colour-encodes a single object the same way initColors does for each xmlObject, using the
	/// next colorCount value and logging the zero cases.
	/// </summary>
	public virtual void  initIndividualColor(GameObject obj)
	{
		Color tempColor;
		colorCount++;
		// The count is written in base 17: red is 15 x (count mod 17), green 15 x ((count / 17)
		// mod 17), blue 15 x ((count / 289) mod 17), with integer division. For count 300: red
		// 4500 % 255 = 165, green 15 x 17 = 255 % 255 = 0, blue 15 x 1 = 15. Counts 0 to 4912
		// therefore give distinct triples.
		redComponent = 15 * colorCount % 255;
		greenComponent = 15 * Mathf.Floor(colorCount / 17) % 255;
		blueComponent = 15 * Mathf.Floor(colorCount / 289) % 255;
		if (colorCount == 0)
		{
			Debug.Log("colorCount is zero. This is wrong.");
		}
		// Divides by 255 for the 0..1 range and rounds to six decimals; 165 gives 0.647059.
		redFloat = (Mathf.Round(redComponent * 1000000 / 255)) / 1000000;
		greenFloat = (Mathf.Round(greenComponent * 1000000 / 255)) / 1000000;
		blueFloat = (Mathf.Round(blueComponent * 1000000 / 255)) / 1000000;
		// All three are zero only when the count is a multiple of 4913; that case is only logged.
		if ((redFloat == 0) && (greenFloat == 0) && (blueFloat == 0))
		{
			Debug.Log("Colors are zeroed. colorCount = "+colorCount);
		}
		tempColor = new Color(redFloat, greenFloat, blueFloat);
		if (obj.renderer != null)
		{
			foreach (Material material in obj.renderer.materials)
			{
				// The shader is switched three times: _SecretColor is set under
				// revealSecretShader; _OrigColor and _OrigTex are copied from the material's
				// current colour and main texture under transSecretShader; then the material
				// returns to the shader stored in shaderHash under its own name and the copies are
				// made again. shaderHash must hold an entry for every material name met here.
				material.shader = mainScriptReference.revealSecretShader;
				material.SetColor("_SecretColor", tempColor);
				material.shader = mainScriptReference.transSecretShader;
				material.SetColor("_OrigColor", material.color);
				material.SetTexture("_OrigTex", material.mainTexture);
				material.shader = (Shader)Boo.Lang.Runtime.RuntimeServices.Coerce(xmlFunctionsReference.shaderHash[material.name], typeof(Shader));
				material.SetColor("_OrigColor", material.color);
				material.SetTexture("_OrigTex", material.mainTexture);
			}
		}
		Vector3 colorVect = new Vector3(redComponent, greenComponent, blueComponent);
		// colorHash is keyed by the 0..255 triple, not by the rounded floats, so that triple maps
		// back to this object; a repeated triple replaces the earlier object.
		mainScriptReference.colorHash[colorVect] = obj;
		// Retagging keeps initColors from finding this object again and marks it for
		// saveMaterials.
		obj.tag = "secretObject";
	}

	/// <summary>
	/// Gives every object tagged "xmlObject" its own colour and retags it "secretObject", so a
	/// second call finds only objects not yet processed. The steps for each object match
	/// initIndividualColor, without its diagnostic logs.
	/// </summary>
	public virtual void  initColors()
	{
		Color tempColor;
		GameObject[] vbObjectsB = GameObject.FindGameObjectsWithTag("xmlObject");
		foreach (GameObject sourceObject in vbObjectsB)
		{
			colorCount++;
			redComponent = 15 * colorCount % 255;
			greenComponent = 15 * Mathf.Floor(colorCount / 17) % 255;
			blueComponent = 15 * Mathf.Floor(colorCount / 289) % 255;
			redFloat = (Mathf.Round(redComponent * 1000000 / 255)) / 1000000;
			greenFloat = (Mathf.Round(greenComponent * 1000000 / 255)) / 1000000;
			blueFloat = (Mathf.Round(blueComponent * 1000000 / 255)) / 1000000;
			tempColor = new Color(redFloat, greenFloat, blueFloat);
			if (sourceObject.renderer != null)
			{
				foreach (Material material in sourceObject.renderer.materials)
				{
					material.shader = mainScriptReference.revealSecretShader;
					material.SetColor("_SecretColor", tempColor);
					material.shader = mainScriptReference.transSecretShader;
					material.SetColor("_OrigColor", material.color);
					material.SetTexture("_OrigTex", material.mainTexture);
					material.shader = (Shader)Boo.Lang.Runtime.RuntimeServices.Coerce(xmlFunctionsReference.shaderHash[material.name], typeof(Shader));
					material.SetColor("_OrigColor", material.color);
					material.SetTexture("_OrigTex", material.mainTexture);
				}
			}
			Vector3 colorVect = new Vector3(redComponent, greenComponent, blueComponent);
			mainScriptReference.colorHash[colorVect] = sourceObject;
			sourceObject.tag = "secretObject";
		}
		vbObjectsB = null;
	}

	/// <summary>
	/// Coroutine whose body runs at most once because of tryingToDie. It stops camera animation and
	/// label drawing, waits a frame, destroys the scene roots and the listed Body components, waits
	/// another frame, then destroys Body and notifies the page. Destroy takes effect at the end of
	/// the frame, so the yields keep the stages in separate frames.
	/// </summary>
	public virtual IEnumerator prepareToDie(System.Object inValue)
	{
		if (tryingToDie == false)
		{
			tryingToDie = true;
			cameraFunctionsReference.animating = false;
			labelFunctionsReference.drawLabels = false;
			yield return null;
			Destroy(GameObject.Find("Anatomy"));
			Destroy(GameObject.Find("Saved Views"));
			Destroy(GameObject.Find("GUI"));
			Destroy(GameObject.Find("Main Camera"));
			Destroy(GameObject.Find("GUI Camera"));
			// Each Find("Body") must succeed; the components are removed one by one here, and Body
			// itself is destroyed only in the next frame.
			Destroy(GameObject.Find("Body").GetComponent("CameraFunctions"));
			Destroy(GameObject.Find("Body").GetComponent("CannedAnimationFunctions"));
			Destroy(GameObject.Find("Body").GetComponent("GUIFunctions"));
			Destroy(GameObject.Find("Body").GetComponent("KeyboardMouseFunctions"));
			Destroy(GameObject.Find("Body").GetComponent("LabelFunctions"));
			Destroy(GameObject.Find("Body").GetComponent("Main_VB"));
			Destroy(GameObject.Find("Body").GetComponent("MovieImageAssetFunctions"));
			Destroy(GameObject.Find("Body").GetComponent("SelectionFunctions"));
			Destroy(GameObject.Find("Body").GetComponent("TimelineManagerFunctions"));
			Destroy(GameObject.Find("Body").GetComponent("UtilityFunctions"));
			Destroy(GameObject.Find("Body").GetComponent("VisibilityFunctions"));
			Destroy(GameObject.Find("Body").GetComponent("XMLFunctions"));
			yield return null;
			Destroy(GameObject.Find("Body"));
			// ExternalCall invokes the named JavaScript function in the hosting web page with one
			// string argument.
			Application.ExternalCall("unityReadyToDie","placeholder");
		}
	}
}
