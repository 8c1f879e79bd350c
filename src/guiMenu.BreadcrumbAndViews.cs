/*
 * Draws parts of a menu's immediate-mode GUI: a breadcrumb trail of an object's ancestors that
 * wraps onto extra rows, a paged grid of thumbnail buttons, a tools panel, a zoom slider, a popup
 * close button and a definition panel. GUILayout and GUI calls only work inside an OnGUI pass, so
 * these methods redraw and recompute their layout on every call. State that carries over between
 * frames is kept in fields such as ancestorList, lastBreadcrumbObj, thumbArray, qvStart and qvEnd.
 * Clicks on breadcrumbs or thumbnails are passed on to the visibility, selection and timeline
 * references. Several methods switch GUI.skin and set it back to vbSkin before they return.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;

public partial class guiMenu : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Draws the object's ancestors as a left-to-right trail, from the topmost ancestor below the
    /// object named "Anatomy" down to obj itself, which is shown bold. The ancestor list is rebuilt
    /// only when obj differs from the object of the previous call. Items are wrapped onto a new
    /// background row when the measured text would pass the screen width minus both margins. Only
    /// items under the circulatory system are clickable. A null obj clears the cache.
    /// </summary>
    public virtual void displayBreadcrumb(UnityEngine.GameObject obj)
    {
        int breadcrumbWidth = 0;
        int tab = 0;
        int boldTab = 0;
        string breadcrumbString = null;
        int rowsOffset = 0;
        // Left margin in pixels, scaled by guiModifier. With guiModifier 2 it is 10. The wrap test
        // subtracts it twice, once for each side.
        int manualOffset = (int)(5 * guiModifier());
        float roll = 0;
        UnityEngine.GameObject ancestor = null;
        if (obj != null)
        {
            ancestor = obj;
            // The upward walk runs only when the object changes. While the same object is passed
            // on later frames, the ancestorList built earlier is reused.
            if (obj != this.lastBreadcrumbObj)
            {
                this.ancestorList.Clear();
                // Climbs parent by parent and stops at the child of the object named "Anatomy".
                // obj must have such an ancestor, because the loop reads transform.parent.name at
                // every step. If obj's own parent is "Anatomy", nothing is added and the trail
                // stays empty.
                for (; ancestor.transform.parent.name != "Anatomy"; ancestor = ancestor.transform.parent.gameObject)
                    this.ancestorList[this.ancestorList.length] = ancestor;
                this.lastBreadcrumbObj = obj;
            }
            // The style names used below, such as "BreadcrumbBackground" and "BarText", are looked
            // up in topAreaSkin. vbSkin is restored at the end of the method.
            UnityEngine.GUI.skin = this.topAreaSkin;
            UnityEngine.GUI.Box(new UnityEngine.Rect(-roll, this.topBarHeight, UnityEngine.Screen.width, this.breadcrumbHeight), string.Empty, "BreadcrumbBackground");
            // Pushes the layout rows down past the top bar so that the first row lines up with the
            // background box drawn just above.
            UnityEngine.GUILayout.Space(this.topBarHeight);
            UnityEngine.GUILayout.BeginHorizontal();
            UnityEngine.GUILayout.Space(-roll + manualOffset);
            breadcrumbWidth = 0;
            tab = 0;
            boldTab = 0;
            breadcrumbString = string.Empty;
            // Counts the rows drawn. It starts at 1 for the first row, and its final value is
            // stored in breadcrumbRows.
            rowsOffset = 1;
            // Runs from the last index down to 0, so the topmost ancestor is drawn first and obj
            // is drawn last.
            for (int index = this.ancestorList.length - 1; index >= 0; --index)
            {
                string buttonText = (this.ancestorList[index] as UnityEngine.GameObject).name;
                // Cuts the name at the first '#' and turns square brackets into parentheses. For
                // example, "Vein [left]#3" becomes "Vein (left)".
                if (buttonText.IndexOf("#") != -1)
                    buttonText = buttonText.Substring(0, buttonText.IndexOf("#"));
                buttonText = buttonText.Replace("[", "(");
                buttonText = buttonText.Replace("]", ")");
                // breadcrumbString collects the text of the current row, separators included, and
                // its measured width drives wrapping. For the final item the width is the plain
                // width of the earlier text plus the bold width of the name, because that name is
                // drawn in "BarTextBold".
                if (index != 0)
                {
                    breadcrumbString = breadcrumbString + buttonText + " > ";
                    breadcrumbWidth = (int)UnityEngine.GUI.skin.GetStyle("BarText").CalcSize(new UnityEngine.GUIContent(breadcrumbString)).x;
                }
                else
                {
                    tab = (int)UnityEngine.GUI.skin.GetStyle("BarText").CalcSize(new UnityEngine.GUIContent(breadcrumbString)).x;
                    boldTab = (int)UnityEngine.GUI.skin.GetStyle("BarTextBold").CalcSize(new UnityEngine.GUIContent(buttonText)).x;
                    breadcrumbString = breadcrumbString + buttonText;
                    breadcrumbWidth = tab + boldTab;
                }
                if (index != 0)
                {
                    // With a 1024-pixel screen and a 5-pixel margin, the row wraps once the
                    // measured text is wider than 1014.
                    if (breadcrumbWidth > UnityEngine.Screen.width - manualOffset * 2)
                    {
                        UnityEngine.GUILayout.EndHorizontal();
                        UnityEngine.GUILayout.BeginVertical();
                        UnityEngine.GUILayout.EndVertical();
                        UnityEngine.GUILayout.BeginHorizontal();
                        // Each extra row gets its own background strip directly below the previous
                        // one, at topBarHeight + breadcrumbHeight × rowsOffset. rowsOffset starts
                        // at 1 because the first strip was drawn before the loop.
                        UnityEngine.GUI.Box(new UnityEngine.Rect(-roll, this.topBarHeight + this.breadcrumbHeight * rowsOffset, UnityEngine.Screen.width, this.breadcrumbHeight), string.Empty, "BreadcrumbBackground");
                        ++rowsOffset;
                        UnityEngine.GUILayout.Space(-roll + manualOffset);
                        // After a wrap, the running text restarts with only the current item, so
                        // later measurements count only the new row.
                        breadcrumbString = buttonText + " > ";
                    }
                    // Items under the circulatory system become buttons. All other items are drawn
                    // as disabled labels that cannot be clicked.
                    if (this.utilityFunctionsReference.isAncestor((ancestorList[index] as UnityEngine.GameObject).transform, this.loadingFunctionsReference.circulatorySystem))
                    {
                        if (UnityEngine.GUILayout.Button(buttonText, "BarText", UnityEngine.GUILayout.MinHeight(this.breadcrumbHeight), UnityEngine.GUILayout.ExpandWidth(false)))
                        {
                            // The click is keyed by the transform's instance ID as a string. The
                            // object is made visible first and then selected. It is also stored as
                            // lastSelectedObject, which drawDefinition reads.
                            this.visibilityFunctionsReference.showObjectByID((this.ancestorList[index] as UnityEngine.GameObject).transform.GetInstanceID().ToString());
                            this.selectionFunctionsReference.selectObjectByID((this.ancestorList[index] as UnityEngine.GameObject).transform.GetInstanceID().ToString());
                            this.selectionFunctionsReference.lastSelectedObject = this.ancestorList[index] as UnityEngine.GameObject;
                        }
                        UnityEngine.GUILayout.Space(4f * this.guiModifier());
                        UnityEngine.GUILayout.Label(">", "BarText", UnityEngine.GUILayout.ExpandWidth(false));
                        UnityEngine.GUILayout.Space(4f * this.guiModifier());
                    }
                    else
                    {
                        UnityEngine.GUILayout.Label(buttonText, "BarTextDisabled", UnityEngine.GUILayout.MinHeight(this.breadcrumbHeight), UnityEngine.GUILayout.ExpandWidth(false));
                        UnityEngine.GUILayout.Space(4f * this.guiModifier());
                        UnityEngine.GUILayout.Label(">", "BarText", UnityEngine.GUILayout.ExpandWidth(false));
                        UnityEngine.GUILayout.Space(4f * this.guiModifier());
                    }
                }
                else
                {
                    // Wrapping for the final item. Here the running text is reset to empty,
                    // because the width for this item was already worked out from tab and boldTab.
                    if (breadcrumbWidth > UnityEngine.Screen.width - manualOffset * 2)
                    {
                        UnityEngine.GUILayout.EndHorizontal();
                        UnityEngine.GUILayout.BeginVertical();
                        UnityEngine.GUILayout.EndVertical();
                        UnityEngine.GUILayout.BeginHorizontal();
                        UnityEngine.GUI.Box(new UnityEngine.Rect(-roll, this.topBarHeight + this.breadcrumbHeight * rowsOffset, UnityEngine.Screen.width, this.breadcrumbHeight), string.Empty, "BreadcrumbBackground");
                        ++rowsOffset;
                        UnityEngine.GUILayout.Space(-roll + manualOffset);
                        breadcrumbString = string.Empty;
                    }
                    if (this.utilityFunctionsReference.isAncestor((ancestorList[index] as UnityEngine.GameObject).transform, this.loadingFunctionsReference.circulatorySystem))
                    {
                        if (UnityEngine.GUILayout.Button(buttonText, "BarTextBold", UnityEngine.GUILayout.MinHeight(this.breadcrumbHeight), UnityEngine.GUILayout.ExpandWidth(false)))
                        {
                            this.visibilityFunctionsReference.showObjectByID((this.ancestorList[index] as UnityEngine.GameObject).transform.GetInstanceID().ToString());
                            // The final item selects through selectVisibleObjectByID, while the
                            // ancestor buttons above use selectObjectByID.
                            this.selectionFunctionsReference.selectVisibleObjectByID((this.ancestorList[index] as UnityEngine.GameObject).transform.GetInstanceID().ToString());
                            this.selectionFunctionsReference.lastSelectedObject = this.ancestorList[index] as UnityEngine.GameObject;
                        }
                    }
                    else
                        UnityEngine.GUILayout.Label(buttonText, "BarTextBold", UnityEngine.GUILayout.MinHeight(this.breadcrumbHeight), UnityEngine.GUILayout.ExpandWidth(false));
                }
            }
            UnityEngine.GUILayout.EndHorizontal();
            // Keeps the number of rows drawn in this call so it can be read after the method
            // returns.
            this.breadcrumbRows = rowsOffset;
        }
        else
        {
            // Clearing both the list and lastBreadcrumbObj means the next non-null object always
            // rebuilds the trail.
            this.ancestorList.Clear();
            this.lastBreadcrumbObj = null;
        }
        UnityEngine.GUI.skin = this.vbSkin;
    }

    /// <summary>
    /// Uses the same row-wrapping drawing as displayBreadcrumb, but the trail holds only obj. The
    /// list is reset to that one entry on every call, so the loop runs once, with index 0. The
    /// final item is always a plain "BarText" button with no circulatory check. Ancestors outside
    /// the circulatory system are buttons that set marketingOpen rather than disabled labels.
    /// </summary>
    public virtual void displayAnimationBreadcrumb(UnityEngine.GameObject obj)
    {
        int breadcrumbWidth = 0;
        int tab = 0;
        int boldTab = 0;
        string breadcrumbString = null;
        int rowsOffset = 0;
        int manualOffset = (int)(5 * guiModifier());
        float roll = 0;
        if (obj != null)
        {
            this.lastBreadcrumbObj = obj;
            this.ancestorList.Clear();
            // Sets obj as the only entry, so the ancestor walk used by displayBreadcrumb is not
            // needed here.
            this.ancestorList[0] = obj;
            UnityEngine.GUI.skin = this.topAreaSkin;
            UnityEngine.GUI.Box(new UnityEngine.Rect(-roll, this.topBarHeight, UnityEngine.Screen.width, this.breadcrumbHeight), string.Empty, "BreadcrumbBackground");
            UnityEngine.GUILayout.Space(this.topBarHeight);
            UnityEngine.GUILayout.BeginHorizontal();
            UnityEngine.GUILayout.Space(-roll + manualOffset);
            breadcrumbWidth = 0;
            tab = 0;
            boldTab = 0;
            breadcrumbString = string.Empty;
            rowsOffset = 1;
            for (int index = this.ancestorList.length - 1; index >= 0; --index)
            {
                string buttonText = (this.ancestorList[index] as UnityEngine.GameObject).name;
                if (buttonText.IndexOf("#") != -1)
                    buttonText = buttonText.Substring(0, buttonText.IndexOf("#"));
                buttonText = buttonText.Replace("[", "(");
                buttonText = buttonText.Replace("]", ")");
                if (index != 0)
                {
                    breadcrumbString = breadcrumbString + buttonText + " > ";
                    // Rows are measured with the "breadcrumbText" style here, not "BarText".
                    breadcrumbWidth = (int)UnityEngine.GUI.skin.GetStyle("breadcrumbText").CalcSize(new UnityEngine.GUIContent(breadcrumbString)).x;
                }
                else
                {
                    tab = (int)UnityEngine.GUI.skin.GetStyle("BarText").CalcSize(new UnityEngine.GUIContent(breadcrumbString)).x;
                    boldTab = (int)UnityEngine.GUI.skin.GetStyle("BarTextBold").CalcSize(new UnityEngine.GUIContent(buttonText)).x;
                    breadcrumbString = breadcrumbString + buttonText;
                    breadcrumbWidth = tab + boldTab;
                }
                if (index != 0)
                {
                    if (breadcrumbWidth > UnityEngine.Screen.width - manualOffset * 2)
                    {
                        UnityEngine.GUILayout.EndHorizontal();
                        UnityEngine.GUILayout.BeginVertical();
                        UnityEngine.GUILayout.EndVertical();
                        UnityEngine.GUILayout.BeginHorizontal();
                        // topAreaSkin is switched on only for the extra background strip and then
                        // vbSkin is restored. The buttons that follow in this call therefore take
                        // their styles from vbSkin.
                        UnityEngine.GUI.skin = this.topAreaSkin;
                        UnityEngine.GUI.Box(new UnityEngine.Rect(-roll, this.topBarHeight + this.breadcrumbHeight * rowsOffset, UnityEngine.Screen.width, this.breadcrumbHeight), string.Empty, "BreadcrumbBackground");
                        UnityEngine.GUI.skin = this.vbSkin;
                        ++rowsOffset;
                        UnityEngine.GUILayout.Space(-roll + manualOffset);
                        breadcrumbString = buttonText + " > ";
                    }
                    if (this.utilityFunctionsReference.isAncestor((ancestorList[index] as UnityEngine.GameObject).transform, this.loadingFunctionsReference.circulatorySystem))
                    {
                        if (UnityEngine.GUILayout.Button(buttonText, "BarText", UnityEngine.GUILayout.MinHeight(this.breadcrumbHeight), UnityEngine.GUILayout.ExpandWidth(false)))
                        {
                            this.visibilityFunctionsReference.showObjectByID((this.ancestorList[index] as UnityEngine.GameObject).transform.GetInstanceID().ToString());
                            this.selectionFunctionsReference.selectObjectByID((this.ancestorList[index] as UnityEngine.GameObject).transform.GetInstanceID().ToString());
                            this.selectionFunctionsReference.lastSelectedObject = this.ancestorList[index] as UnityEngine.GameObject;
                        }
                        UnityEngine.GUILayout.Space(4f * this.guiModifier());
                        UnityEngine.GUILayout.Label(">", "breadcrumbText", UnityEngine.GUILayout.ExpandWidth(false));
                        UnityEngine.GUILayout.Space(4f * this.guiModifier());
                    }
                    else
                    {
                        // Clicking an item outside the circulatory system sets marketingOpen
                        // instead of selecting anything.
                        if (UnityEngine.GUILayout.Button(buttonText, "breadcrumbDisabledText", UnityEngine.GUILayout.MinHeight(this.breadcrumbHeight), UnityEngine.GUILayout.ExpandWidth(false)))
                            this.marketingOpen = true;
                        UnityEngine.GUILayout.Space(4f * this.guiModifier());
                        UnityEngine.GUILayout.Label(">", "breadcrumbDisabledText", UnityEngine.GUILayout.ExpandWidth(false));
                        UnityEngine.GUILayout.Space(4f * this.guiModifier());
                    }
                }
                else
                {
                    if (breadcrumbWidth > UnityEngine.Screen.width - manualOffset * 2)
                    {
                        UnityEngine.GUILayout.EndHorizontal();
                        UnityEngine.GUILayout.BeginVertical();
                        UnityEngine.GUILayout.EndVertical();
                        UnityEngine.GUILayout.BeginHorizontal();
                        UnityEngine.GUI.skin = this.topAreaSkin;
                        UnityEngine.GUI.Box(new UnityEngine.Rect(-roll, this.topBarHeight + this.breadcrumbHeight * rowsOffset, UnityEngine.Screen.width, this.breadcrumbHeight), string.Empty, "BreadcrumbBackground");
                        UnityEngine.GUI.skin = this.vbSkin;
                        ++rowsOffset;
                        UnityEngine.GUILayout.Space(-roll + manualOffset);
                        breadcrumbString = string.Empty;
                    }
                    // The final item is always clickable, whichever system it belongs to.
                    if (UnityEngine.GUILayout.Button(buttonText, "BarText", UnityEngine.GUILayout.MinHeight(this.breadcrumbHeight), UnityEngine.GUILayout.ExpandWidth(false)))
                    {
                        this.visibilityFunctionsReference.showObjectByID((this.ancestorList[index] as UnityEngine.GameObject).transform.GetInstanceID().ToString());
                        this.selectionFunctionsReference.selectVisibleObjectByID((this.ancestorList[index] as UnityEngine.GameObject).transform.GetInstanceID().ToString());
                        this.selectionFunctionsReference.lastSelectedObject = this.ancestorList[index] as UnityEngine.GameObject;
                    }
                }
            }
            UnityEngine.GUILayout.EndHorizontal();
            this.breadcrumbRows = rowsOffset;
        }
        else
        {
            this.ancestorList.Clear();
            this.lastBreadcrumbObj = null;
        }
        UnityEngine.GUI.skin = this.vbSkin;
    }

    /// <summary>
    /// Opens the quickviews grid for a system, or switches to it from another one. Passing the
    /// system that is already open clears the selection, but only when lastQuickviewsSelection is
    /// not empty. For example, with the selection "circulatory" and lastQuickviewsSelection empty,
    /// passing "circulatory" leaves the selection unchanged.
    /// </summary>
    public virtual void switchQuickviews(string system)
    {
        // Asks Unity to drop assets that nothing references and forces a garbage collection, so
        // thumbnails released by an earlier grid can be freed.
        UnityEngine.Resources.UnloadUnusedAssets();
        GC.Collect();
        if (this.quickviewsSelection != system)
            this.quickviewsSelection = system;
        else if (this.lastQuickviewsSelection != string.Empty)
            this.quickviewsSelection = string.Empty;
    }

    /// <summary>
    /// Draws views as a grid of thumbnail buttons, eight to a row. Paging starts above 36 views.
    /// Thumbnails are loaded when first needed and kept in thumbArray by view index. A click starts
    /// that view's timeline, closes the grid and releases the cached textures.
    /// </summary>
    public virtual void showThumbs(List<quickviewsObject> views, string imagePath)
    {
        int padding = 0;
        int topPadding = 0;
        int topPadding2 = 0;
        string filePath = string.Empty;

        int index = 0;

        float screenW = UnityEngine.Mathf.Min(1024, UnityEngine.Screen.width) * this.scaleMod;
        float screenH = UnityEngine.Mathf.Min(768, UnityEngine.Screen.height) * this.scaleMod;

        // Horizontal gap between thumbnails, capped at 48. The 576 is eight 72-pixel thumbnails,
        // and the space that remains is split over nine gaps. At 1024x768 this gives (1024-576)/9
        // ≈ 49.8, which is capped to 48. At 800x600 the width limit is 800, giving (800-576)/9 ≈
        // 24.9, which truncates to 24.
        padding = (int)UnityEngine.Mathf.Min(48f, (UnityEngine.Mathf.Min(UnityEngine.Screen.width, 1024f * UnityEngine.Screen.height / 768f) - 576f) / 9f);
        // Smaller vertical spacing is used when scaleMod is not 1.
        topPadding = this.scaleMod != 1 ? 2 : 12;
        topPadding2 = this.scaleMod != 1 ? 12 : 25;

        // Paging appears only when there are more than 36 views. qvStart is the first index shown.
        // qvEnd is 1 on the first page, which cuts all items past the first 36 from the loop range.
        // For example, with 40 views, page 1 shows indices 0–35 and page 2 shows 36–39.
        if (views.Count > 36)
        {
            // On page 1, the side arrow or the top-bar text moves to page 2 by setting qvStart to
            // 36. qvEnd is set to 1 right after, so on the frame of the click the loop runs from
            // 36 to 36 and draws nothing. Page 2 appears on the next frame.
            if (this.qvStart == 0)
            {
                if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - 30 * this.guiModifier(), (UnityEngine.Screen.height - 75 * this.guiModifier()) / 2, 30 * this.guiModifier(), 75 * this.guiModifier()), string.Empty, "quickviewsNext") || UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - 120 * this.guiModifier(), 0.0f, 100 * this.guiModifier(), 43f * this.guiModifier()), "Go to Page 2 >", "topBarText"))
                {
                    UnityEngine.Debug.Log("NEXT!");
                    this.qvStart = 36;
                }
                this.qvEnd = 1;
            }
            else
            {
                if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - 30 * this.guiModifier(), (UnityEngine.Screen.height - 75 * this.guiModifier()) / 2, 30 * this.guiModifier(), 75 * this.guiModifier()), string.Empty, "quickviewsPrev") || UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - 131 * this.guiModifier(), 0.0f, 110 * this.guiModifier(), 43 * this.guiModifier()), "< Back to Page 1", "topBarText"))
                {
                    UnityEngine.Debug.Log("PREV!");
                    this.qvStart = 0;
                }
                this.qvEnd = 0;
            }
        }
        else
        {
            this.qvStart = 0;
            this.qvEnd = 0;
        }

        // The upper bound is 36 on page 1 and views.Count otherwise.
        for (index = this.qvStart; index < (this.qvEnd == 1 ? 36 : views.Count); ++index)
        {

            // Before the first item drawn, a 120×scaleMod spacer leaves room for the header labels
            // drawn by the caller.
            if (index == this.qvStart)
            {
                UnityEngine.GUILayout.BeginVertical();
                UnityEngine.GUILayout.Space(120 * scaleMod);
                UnityEngine.GUILayout.EndVertical();
            }
            // Indices that are multiples of 8 open a new horizontal row. The first row gets the
            // larger topPadding2 gap and later rows get topPadding.
            if (index % 8 == 0)
            {
                if (index != this.qvStart)
                {
                    UnityEngine.GUILayout.BeginVertical();
                    UnityEngine.GUILayout.Space(topPadding);
                    UnityEngine.GUILayout.EndVertical();
                }
                else
                {
                    UnityEngine.GUILayout.BeginVertical();
                    UnityEngine.GUILayout.Space(topPadding2);
                    UnityEngine.GUILayout.EndVertical();
                }
                UnityEngine.GUILayout.BeginHorizontal();
                UnityEngine.GUILayout.Space(padding);
            }
            else
                UnityEngine.GUILayout.Space(padding);
            // Numbers are padded to two digits and start at 1. Index 0 gives "…01", index 8 gives
            // "…09" and index 9 gives "…10".
            if (index >= 9)
                filePath = imagePath + (index + 1);
            else
                filePath = imagePath + "0" + (index + 1);
            // The cache is sized to views.Count on first use. It is set to null after a thumbnail
            // is clicked, so the next display builds it again.
            if (this.thumbArray == null)
            {
                this.thumbArray = new UnityEngine.Texture2D[views.Count];
                for (int index1 = 0; index1 < views.Count; ++index1)
                    this.thumbArray[index1] = null;
            }
            if (this.thumbArray[index] == null)
            {
                this.thumbArray[index] = UnityEngine.Resources.Load(filePath) as UnityEngine.Texture2D;
                // If the first load finds nothing, it tries again with "Male_" removed from the
                // path. If both fail, the entry stays null and the button shows only its text.
                if (this.thumbArray[index] == null)
                {
                    filePath = filePath.Replace("Male_", string.Empty);
                    this.thumbArray[index] = UnityEngine.Resources.Load(filePath) as UnityEngine.Texture2D;
                }
            }
            // Items past index 31 use the "quickviewsThumb2" style when scaleMod is not 1. A click
            // counts only while touchingHelp() is false.
            if (UnityEngine.GUILayout.Button(new UnityEngine.GUIContent(views[index].shortName, this.thumbArray[index]), this.scaleMod != 1 && index > 31 ? "quickviewsThumb2" : "quickviewsThumb", UnityEngine.GUILayout.Width(72 * this.guiModifier()), UnityEngine.GUILayout.Height(100 * this.guiModifier())) && !this.touchingHelp())
            {
                this.quickviewsScale = views[index].originalSize * this.guiModifier();
                this.quickviewsTimeline = views[index].timeline;
                // The timeline is started as a coroutine on the timeline manager, not on this
                // component.
                this.timelineManagerFunctionsReference.StartCoroutine_Auto(this.timelineManagerFunctionsReference.initTimeline(this.quickviewsTimeline));
                // Remembers which grid was open. switchQuickviews checks this value before it
                // clears a selection.
                this.lastQuickviewsSelection = this.quickviewsSelection;
                this.quickviewsFullName = views[index].fullName;
                // Clearing the selection hides the grid on the next frame. The cached textures and
                // background images are then released so that Resources.UnloadUnusedAssets can
                // free them, and the rest of the grid is not drawn, so nothing reloads them.
                this.quickviewsSelection = string.Empty;
                for (int position = 0; position < this.thumbArray.Length; ++position)
                    this.thumbArray[position] = null;
                this.thumbArray = null;
                this.destroyBgImages();
                // Closes the row opened for this item before leaving the loop, because the row-end
                // check below is skipped by the break.
                UnityEngine.GUILayout.EndHorizontal();
                break;
            }
            // Closes a row after its eighth item, or after the final view when the last row is
            // short.
            if (index % 8 == 7 || index == views.Count - 1)
                UnityEngine.GUILayout.EndHorizontal();
        }
    }

    /// <summary>
    /// Draws the zoom slider, which reads and writes objectInspectionScript.distance directly. The
    /// left end of the slider is distanceMax and the right end is distanceMin, so dragging right
    /// lowers the distance. The zoom-out icon sits on the left and the zoom-in icon on the right.
    /// The two icons use fixed x positions that do not follow drawRegion.x.
    /// </summary>
    public virtual void drawSlider(UnityEngine.Rect drawRegion)
    {
        UnityEngine.GUI.skin = this.arrowSkin;
        float distanceCache = this.objectInspectionScript.distance;
        this.objectInspectionScript.distance = UnityEngine.GUI.HorizontalSlider(new UnityEngine.Rect(drawRegion.x + 25f, drawRegion.y, 83f, 20f), this.objectInspectionScript.distance, this.objectInspectionScript.distanceMax, this.objectInspectionScript.distanceMin);
        // An invisible box laid over the slider carries the "Zoom slider" tooltip.
        UnityEngine.GUI.Box(new UnityEngine.Rect(drawRegion.x + 25f, drawRegion.y, 83f, 20f), new UnityEngine.GUIContent(string.Empty, "Zoom slider"), UnityEngine.GUIStyle.none);
        UnityEngine.GUI.Box(new UnityEngine.Rect(15f, drawRegion.y, 12f, 24f), string.Empty, "zoomOutIcon");
        UnityEngine.GUI.Box(new UnityEngine.Rect(123f, drawRegion.y, 16f, 31f), string.Empty, "zoomInIcon");
        UnityEngine.GUI.skin = this.vbSkin;
    }

    /// <summary>
    /// Draws the quickviews screen only while the selection is "circulatory". The background
    /// textures are loaded on the first frame they are missing, and destroyBgImages in showThumbs
    /// releases them again after a thumbnail click. The thumbnail folder depends on usingiPad2().
    /// </summary>
    public virtual void displayQuickviews()
    {
        if (this.quickviewsSelection == "circulatory")
        {
            // Unity's bool test on a texture is false both when it was never loaded and when it
            // has been destroyed, so either case triggers a reload.
            if (!this.bgImagePortrait)
            {
                this.bgImageGradient = UnityEngine.Resources.Load("textures/newbgs/Gradient") as UnityEngine.Texture2D;
                this.bgImagePortrait = UnityEngine.Resources.Load("textures/newbgs/ATLAS") as UnityEngine.Texture2D;
                this.bgImageLandscape = UnityEngine.Resources.Load("textures/newbgs/ATLAS") as UnityEngine.Texture2D;
                UnityEngine.Resources.UnloadUnusedAssets();
            }
            // Label and grid coordinates below are relative to insidePlacementRect.
            UnityEngine.GUI.BeginGroup(this.insidePlacementRect);
            UnityEngine.GUI.Label(new UnityEngine.Rect(20f * this.scaleMod, 74f * this.scaleMod, 400f * this.guiModifier(), 30f * this.guiModifier()), "Atlas: Circulatory Anatomy");
            UnityEngine.GUI.Label(new UnityEngine.Rect(20f * this.scaleMod, 110f * this.scaleMod, 400f * this.guiModifier(), 30f * this.guiModifier()), "Views");
            if (this.usingiPad2())
                this.showThumbs(this.circulatoryViews, "quickviews/Circ_thumb_");
            else
                this.showThumbs(this.circulatoryViews, "quickviews_hd/Circ_thumb_");
            UnityEngine.GUI.EndGroup();
        }
    }

    /// <summary>
    /// Draws a 3×3 grid of action buttons at columns 10, 148 and 286 and rows 19, 55 and 91, all
    /// scaled by guiModifier. Every action clears toolsFlag except the Auto toggle.
    /// </summary>
    public virtual void displayTools(UnityEngine.Rect drawRegion)
    {
        UnityEngine.GUI.BeginGroup(drawRegion);
        UnityEngine.GUI.Box(new UnityEngine.Rect(0.0f, 0.0f, drawRegion.width, drawRegion.height), string.Empty, "BubbleBottomless");
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(10f * this.guiModifier(), 19f * this.guiModifier(), 108f * this.guiModifier(), 24f * this.guiModifier()), "Show"))
        {
            // "Show" makes the selection solid before showing it. "Fade" below shows it before
            // making it transparent.
            this.guiFunctionsReference.solidSelectedObjects();
            this.guiFunctionsReference.showSelectedObjects();
            this.toolsFlag = false;
        }
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(148f * this.guiModifier(), 19f * this.guiModifier(), 108f * this.guiModifier(), 24f * this.guiModifier()), "Fade"))
        {
            this.guiFunctionsReference.showSelectedObjects();
            this.guiFunctionsReference.transparentSelectedObjects();
            this.toolsFlag = false;
        }
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(286f * this.guiModifier(), 19f * this.guiModifier(), 108f * this.guiModifier(), 24f * this.guiModifier()), "Hide"))
        {
            this.guiFunctionsReference.hideSelectedObjects();
            this.toolsFlag = false;
        }
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(10f * this.guiModifier(), 55f * this.guiModifier(), 108f * this.guiModifier(), 24f * this.guiModifier()), "Show All"))
        {
            this.guiFunctionsReference.showAllActive("unity");
            this.toolsFlag = false;
        }
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(148f * this.guiModifier(), 55f * this.guiModifier(), 108f * this.guiModifier(), 24f * this.guiModifier()), "Fade Others"))
        {
            this.guiFunctionsReference.transparentOthers("unity");
            this.toolsFlag = false;
        }
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(286f * this.guiModifier(), 55f * this.guiModifier(), 108f * this.guiModifier(), 24f * this.guiModifier()), "Hide Others"))
        {
            this.guiFunctionsReference.hideOthers("unity");
            this.toolsFlag = false;
        }
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(10f * this.guiModifier(), 91f * this.guiModifier(), 108f * this.guiModifier(), 24f * this.guiModifier()), "Refresh Position"))
        {
            this.guiFunctionsReference.resetView("initTimeline");
            this.toolsFlag = false;
        }
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(148f * this.guiModifier(), 91f * this.guiModifier(), 108f * this.guiModifier(), 24f * this.guiModifier()), "Refresh View"))
        {
            this.guiFunctionsReference.resetAll("unity");
            this.toolsFlag = false;
        }
        // The ninth slot depends on the stored "_load_content" value. At 22 or above it is the
        // "Switch Gender" button. Below that it is an Auto toggle whose label follows
        // timelineManager.onRails.
        if (UnityEngine.PlayerPrefs.GetInt("_load_content") >= 22)
        {
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(286f * this.guiModifier(), 91f * this.guiModifier(), 108f * this.guiModifier(), 24f * this.guiModifier()), "Switch Gender"))
            {
                // A value of 23 becomes 22. Any other value of 22 or above becomes 23.
                if (UnityEngine.PlayerPrefs.GetInt("_load_content") == 23)
                    UnityEngine.PlayerPrefs.SetInt("_load_content", 22);
                else
                    UnityEngine.PlayerPrefs.SetInt("_load_content", 23);
                this.toolsFlag = false;
            }
        }
        else if (UnityEngine.GUI.Button(new UnityEngine.Rect(286f * this.guiModifier(), 91f * this.guiModifier(), 108f * this.guiModifier(), 24f * this.guiModifier()), !this.timelineManagerFunctionsReference.onRails ? "Auto On" : "Auto Off"))
            this.toggleAuto();
        UnityEngine.GUI.EndGroup();
    }

    /// <summary>
    /// Window function for the popup, which draws only the centred Close button. Once the popup is
    /// taller than 660×guiModifier, the offset becomes a fixed 37 pixels, not scaled. Clicking
    /// resets popupBool, the size fields and popupStyle.
    /// </summary>
    public virtual void displayPopup(int windowID)
    {
        int closeButtonOffset = (int)(46f * this.guiModifier());
        if (this.popupHeight > 660f * this.guiModifier())
            closeButtonOffset = 37;
        if (!UnityEngine.GUI.Button(new UnityEngine.Rect((this.popupWidth - 128 * this.guiModifier()) / 2, this.popupHeight - closeButtonOffset, 128 * this.guiModifier(), 32 * this.guiModifier()), "Close"))
            return;
        this.popupBool = false;
        this.popupWidth = 0;
        this.popupHeight = 0;
        this.popupStyle = string.Empty;
    }

    /// <summary>
    /// Shows the name and definition of lastSelectedObject, or a prompt when nothing is selected.
    /// In both cases "Done" calls toggleButtons with an empty string. GUI.skin is left as
    /// popupsSkin when the method returns.
    /// </summary>
    public virtual void drawDefinition(UnityEngine.Rect drawRegion)
    {
        UnityEngine.GUI.BeginGroup(drawRegion);
        UnityEngine.GUI.skin = this.popupsSkin;
        string id = string.Empty;
        string text = string.Empty;
        string name = string.Empty;
        if (this.selectionFunctionsReference.lastSelectedObject != null)
        {
            // The definition is looked up by getID, and the displayed name is cleaned the same way
            // as breadcrumb names: it is cut at '#' and brackets become parentheses.
            id = this.utilityFunctionsReference.getID(this.selectionFunctionsReference.lastSelectedObject.gameObject);
            name = this.selectionFunctionsReference.lastSelectedObject.name;
            if (name.IndexOf("#") != -1)
                name = name.Substring(0, name.IndexOf("#"));
            name = name.Replace("[", "(");
            name = name.Replace("]", ")");
            // A null entry for the id shows the fallback text. Any other entry is coerced to a
            // string through Boo's RuntimeServices.
            if (this.systemLoadingBarReference.definitionsHash[id] != null)
                text = (string)RuntimeServices.Coerce(this.systemLoadingBarReference.definitionsHash[id], typeof(string));
            else
                text = "No definition available.";
            UnityEngine.GUI.Box(new UnityEngine.Rect(0.0f, 0.0f, drawRegion.width, 30f * this.guiModifier()), name, "HeaderBar");
            UnityEngine.GUI.Box(new UnityEngine.Rect(0.0f, 50f * this.guiModifier(), drawRegion.width, drawRegion.height - 50f * this.guiModifier()), text, "DefinitionText");
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(drawRegion.width - 45f * this.guiModifier(), 2f * this.guiModifier(), 42f * this.guiModifier(), 26f * this.guiModifier()), "Done", "BarBtn"))
            {
                UnityEngine.Debug.Log("close definition!");
                this.toggleButtons(string.Empty);
            }
        }
        else
        {
            UnityEngine.GUI.Box(new UnityEngine.Rect(0.0f, 0.0f, drawRegion.width, 30f * this.guiModifier()), "No structure selected.", "HeaderBar");
            UnityEngine.GUI.Box(new UnityEngine.Rect(0.0f, 50f * this.guiModifier(), drawRegion.width, drawRegion.height - 50f * this.guiModifier()), "Select a structure to view its definition.", "DefinitionText");
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(drawRegion.width - 45f * this.guiModifier(), 2f * this.guiModifier(), 42f * this.guiModifier(), 26f * this.guiModifier()), "Done", "BarBtn"))
            {
                UnityEngine.Debug.Log("close definition!");
                this.toggleButtons(string.Empty);
            }
        }
        UnityEngine.GUI.EndGroup();
    }
}
