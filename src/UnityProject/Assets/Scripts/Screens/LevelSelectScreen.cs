/*
 * Builds and runs the level picker for two menus that share this class. For UIMenus.LevelSelect,
 * Init lays the set levels into horizontally scrolling grids of twelve and the community levels
 * into grids of three. Each grid takes the next Data.LevelSets entry, gets a divider line where
 * the set type changes and a lock panel if the set is crown-gated. For
 * UIMenus.MinimumBounceLevelSelect it places buttons in a fixed four-column layout. Opening the
 * screen refreshes every button and lock panel and scrolls back to the grid of the last played
 * level, and scrolling turns off grids outside the viewport. Clicking a level records it in prefs,
 * loads it through LevelCommon and switches to the game screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using TMPro;

public class LevelSelectScreen : UIScreenBase
{
    [Header("Prefabs")]
    public LevelSetGrid levelGridPrefab;
    public LevelSetLockedPanel lockedPanelPrefab;
    public SetLevelButton levelButtonPrefab;
    public CommunityLevelButton communityButtonPrefab;
    public MinBounceLevelButton minBounceButtonPrefab;
    public RectTransform dangerLinePrefab;
    public RectTransform communityDangerLinePrefab;
    public Image communityLevelsBackPrefab;

    [Header("Object References")]
    public ScrollRect scrollRect;
    public RectTransform scrollContainer;
    
    /// <summary>
    /// Background strip behind the community grids. It is created at most once per Init, at the
    /// first community grid that follows a non-community one, and is tinted in UpdateButtonStates.
    /// </summary>
    private Image communityLevelsBack;

    //buttons
    [HideInInspector] public List<LevelButton> levelButtons;
    /// <summary>
    /// Holds one entry per grid in creation order, so an index here equals the gridID used for
    /// Data.LevelSets and the scroll index computed in UpdateButtonStates.
    /// </summary>
    [HideInInspector] public List<LevelSetGrid> levelSetGrids;
    [HideInInspector] public List<LevelSetLockedPanel> levelSetLockedPanels;

    

    /// <summary>
    /// Index of the last level started, kept in prefs under "last_played". The default of -1 means
    /// none and skips the scroll-to-last step. It indexes Data.SetLevels or Data.CommunityLevels,
    /// depending on lastLevelWasCommunity.
    /// </summary>
    public int lastLevelPlayed
    {
        get { return GameSettings.GetPrefs("last_played", -1); }
        set { GameSettings.SetPrefs("last_played", value); }
    }
    public bool lastLevelWasCommunity
    {
        get { return GameSettings.GetPrefs("last_community", false); }
        set { GameSettings.SetPrefs("last_community", value); }
    }
    
    /// <summary>
    /// Count of perfect levels, read in Init and again on each LevelSelect refresh. It decides
    /// whether locked levels can be played and is passed to each lock panel.
    /// </summary>
    public int crownsCollected { get; private set; }

    protected override UIMenus GetBackScreen()
    {
        return UIMenus.ModeSelect;
    }

    protected override void Init()
    {
        base.Init();

        crownsCollected = ScoreManager.GetPerfectLevelCount();

        levelButtons = new List<LevelButton>();
        levelSetGrids = new List<LevelSetGrid>();
        levelSetLockedPanels = new List<LevelSetLockedPanel>();


        if (menuType == UIMenus.LevelSelect)
        {
            LevelSetGrid thisLevelGrid = null;

            // Running x position for the next grid. It starts at 370 and gains 760 per grid, plus
            // a gap of 40 (or 80 before community) at each set-type change. It ends up sizing the
            // scroll container.
            float containerWidth = 370f;
            float buttonTweenDelay = 0f;
            // Starts as Normal, so the first grid gets no divider line when the first set is
            // Normal.
            DLevelSet.eSetType lastSet = DLevelSet.eSetType.Normal;

            int gridCount = 0;
            int gridID = -1;

            for (int i = 0; i < Data.SetLevels.Length; i++)
            {
                // The counter is bumped before the test. Level 0 opens grid 0 and resets the
                // counter to 0, levels 1 to 11 fill that grid, and level 12 brings the counter to
                // 12 and opens the next grid. Each grid therefore holds twelve levels and uses one
                // Data.LevelSets entry.
                gridCount++;

                if (thisLevelGrid == null || gridCount % 12 == 0)
                {
                    gridCount = 0;
                    gridID++;
                    thisLevelGrid = CreateGridItem(gridID, ref lastSet, ref containerWidth);
                }

                //creat this button
                CreateLevelButton(thisLevelGrid, i, Data.SetLevels[i], Data.LevelSets[gridID], buttonTweenDelay);

                //increment the button delay (first 24 buttons only)
                if (i < 24)
                {
                    // Staggers the entry animation by 0.025 per button, so button 23 starts 0.575
                    // after the first. Later buttons get -1 from CreateLevelButton instead.
                    buttonTweenDelay += .025f;
                }
            }


            //now do the same for the community levels
            thisLevelGrid = null;

            // gridCount carries over from the set loop, but the null grid forces a new grid on the
            // first community level. After that, a new grid starts each time the counter reaches
            // 3, giving three community levels per grid and continuing the gridID sequence into
            // Data.LevelSets.
            for (int i = 0; i < Data.CommunityLevels.Length; i++)
            {
                gridCount++;

                if (thisLevelGrid == null || gridCount % 3 == 0)
                {
                    gridCount = 0;
                    gridID++;
                    thisLevelGrid = CreateGridItem(gridID, ref lastSet, ref containerWidth);
                }

                //creat this button
                CreateCommunityLevelButton(thisLevelGrid, i, Data.CommunityLevels[i], Data.LevelSets[gridID], buttonTweenDelay);

                //increment the button delay (first 24 buttons only)
                if (i < 24)
                {
                    buttonTweenDelay += .025f;
                }
            }

            // The width drops 200 of the 370 start. For example, two Normal grids give 370 + 2×760
            // = 1890, so the container becomes 1690 wide and 650 tall.
            scrollContainer.sizeDelta = new Vector2(containerWidth - 200f, 650f);
        }
        else if(menuType == UIMenus.MinimumBounceLevelSelect)
        {
            // Minimum-bounce buttons sit in rows of four, 175 apart, starting at (-260, -150).
            // Index 3 lands at x = 265, and index 4 wraps to x = -260, y = -325.
            float minBounceXPos = -260f;
            float minBounceXPosRef = minBounceXPos;
            float minBounceYPos = -150f;

            for (int i = 0; i < Data.MinimumBounceLevels.Length; i++)
            {
                MinBounceLevelButton thisButton = Instantiate(minBounceButtonPrefab);
                // -1 is passed as the tween delay, the same value that set-level buttons past the
                // first 24 receive.
                thisButton.InitMinBounceButton(i, Data.MinimumBounceLevels[i], -1f);

                // Parented to the screen itself rather than to the scroll container, so these
                // buttons sit outside the scrolling area.
                thisButton.transform.SetParent(transform);
                thisButton.transform.localScale = Vector3.one;
                thisButton.rectTransform.anchoredPosition = new Vector2(minBounceXPosRef, minBounceYPos);

                levelButtons.Add(thisButton);

                if ((i + 1) % 4 == 0)
                {
                    minBounceYPos -= 175f;
                    minBounceXPosRef = minBounceXPos;
                }
                else
                {
                    minBounceXPosRef += 175f;
                }

            }
        }
    }

    /// <summary>
    /// Creates a grid item for the level select screen.
    /// </summary>
    /// <param name="levelSet">Index of the level set.</param>
    /// <param name="lastSet">Last set (by reference).</param>
    /// <param name="gridXPos">Grid x position (by reference).</param>
    /// <returns>The grid item.</returns>
    private LevelSetGrid CreateGridItem(int levelSet, ref DLevelSet.eSetType lastSet, ref float gridXPos)
    {
        //create the grid obj
        LevelSetGrid thisLevelGrid = Instantiate(levelGridPrefab);
        // Named from the number of grids already built, so names run 1, 2, 3 in creation order.
        thisLevelGrid.name = "Level Set Grid " + (levelSetGrids.Count + 1);
        thisLevelGrid.rectTransform.SetParent(scrollContainer);

        thisLevelGrid.rectTransform.localScale = Vector3.one;
        thisLevelGrid.rectTransform.anchoredPosition = new Vector2(gridXPos, 60f);


        //create a danger line for every new level type
        if (lastSet != Data.LevelSets[levelSet].setType)
        {
            // A gap of 40, or 80 before community sets, is added and the grid is moved right by
            // it. The divider is then placed to the grid's left.
            gridXPos += Data.LevelSets[levelSet].setType == DLevelSet.eSetType.Community ? 80f : 40f;
            thisLevelGrid.rectTransform.anchoredPosition = new Vector2(gridXPos, 60f);

            RectTransform thisLevelLine = Instantiate(Data.LevelSets[levelSet].setType == DLevelSet.eSetType.Community ? communityDangerLinePrefab : dangerLinePrefab);
            thisLevelLine.SetParent(thisLevelGrid.rectTransform);
            // The divider sits left of the grid's centre by half the grid width plus 60 for
            // community or 40 otherwise, and 60 below it.
            thisLevelLine.anchoredPosition = new Vector2(-thisLevelGrid.rectTransform.rect.width * .5f - (Data.LevelSets[levelSet].setType == DLevelSet.eSetType.Community ? 60f : 40f), -60f);
            thisLevelLine.localScale = Vector3.one;

            //if this is a community level, create the background strip
            if (Data.LevelSets[levelSet].setType == DLevelSet.eSetType.Community && Data.LevelSets[levelSet-1].setType != DLevelSet.eSetType.Community)
            {
                communityLevelsBack = Instantiate(communityLevelsBackPrefab);
                communityLevelsBack.rectTransform.SetParent(thisLevelGrid.rectTransform.parent, true);
                communityLevelsBack.rectTransform.localPosition = thisLevelGrid.transform.localPosition + (Vector3) thisLevelLine.anchoredPosition;
                communityLevelsBack.rectTransform.SetSiblingIndex(0);
                communityLevelsBack.rectTransform.localScale = Vector3.one;
            }
        }

        // Recorded after the type check so the next grid compares against this set. The 760 step
        // is each grid's slot width.
        lastSet = Data.LevelSets[levelSet].setType;
        gridXPos += 760f;

        //keep the ref
        levelSetGrids.Add(thisLevelGrid);


        //create a lock panel for level sets that need more crowns to unlock
        if (Data.LevelSets[levelSet].unlockType == DLevelSet.eUnlockType.Crowns)
        {
            // Only crown-unlocked sets get a lock panel, placed 60 below the grid's centre. Its
            // display is decided later from crownsCollected in UpdateButtonStates.
            LevelSetLockedPanel thisLockedPanel = Instantiate(lockedPanelPrefab);
            thisLockedPanel.transform.SetParent(thisLevelGrid.rectTransform);
            thisLockedPanel.transform.localPosition = Vector3.down * 60f;
            thisLockedPanel.transform.localScale = Vector3.one;
            thisLockedPanel.levelSet = Data.LevelSets[levelSet];

            //keep the ref
            levelSetLockedPanels.Add(thisLockedPanel);
        }

        return thisLevelGrid;
    }

#region Button Creation
    private void CreateLevelButton(LevelSetGrid gridContainer, int index, DSetLevel level, DLevelSet levelSet, float tweenDelay)
    {
        SetLevelButton thisButton = Instantiate(levelButtonPrefab);

        // Only the first 24 buttons animate with their staggered delay; the rest are passed -1.
        if(index < 24)
        {
            thisButton.InitSetLevel(index, level, levelSet, tweenDelay);
        }
        else
        {
            thisButton.InitSetLevel(index, level, levelSet, -1f);
        }

        // Set-level buttons go into the grid with 4 as the second argument, while community
        // buttons use 1.
        gridContainer.AddButton(thisButton, 4);

        levelButtons.Add(thisButton);
    }

    private void CreateCommunityLevelButton(LevelSetGrid gridContainer, int index, DCommunityLevel level, DLevelSet levelSet, float tweenDelay)
    {
        CommunityLevelButton thisButton = Instantiate(communityButtonPrefab);

        if (index < 24)
        {
            thisButton.InitCommunity(index, level, levelSet, tweenDelay);
        }
        else
        {
            thisButton.InitCommunity(index, level, levelSet, -1f);
        }

        gridContainer.AddButton(thisButton, 1);

        levelButtons.Add(thisButton);
    }
#endregion

#region Screen Events
    protected override void ScreenOpening()
    {
        base.ScreenOpening();

        //update the level grids
        UpdateButtonStates();
    }

    protected override void ScreenClosing()
    {
        base.ScreenClosing();

        //disable outlines on any active buttons
        foreach (LevelButton b in levelButtons)
        {
            b.DisableOutline();
        }
    }
#endregion

    public void ScrollRectChanged(Vector2 pos)
    {
        // The ScrollRect can report changes before Init has created the grid list, so this returns
        // until then.
        if (levelSetGrids == null) return;
        UpdateVisibility();
    }
    
    public void UpdateButtonStates(bool updateScroll = true)
    {
        if (menuType == UIMenus.LevelSelect)
        {
            crownsCollected = ScoreManager.GetPerfectLevelCount();

            // Skipped when the caller passes false or when no level has been played yet.
            if (updateScroll && lastLevelPlayed != -1)
            {
                //scroll up to where you last played
                int scrollPos = 0;
                // The grid index assumes twelve set levels per grid followed by three community
                // levels per grid. With 48 set levels, community level 7 maps to grid 4 + 2 = 6,
                // and set level 30 maps to grid 2.
                if(lastLevelWasCommunity)
                {
                    scrollPos = Data.SetLevels.Length / 12 + (lastLevelPlayed / 3);
                }
                else
                {
                    scrollPos = lastLevelPlayed / 12;
                }

                // Scrolls so the chosen grid starts three quarters of a grid width right of the
                // container's origin, keeping the current y.
                scrollContainer.anchoredPosition = new Vector2(-levelSetGrids[scrollPos].rectTransform.anchoredPosition.x + levelSetGrids[scrollPos].rectTransform.rect.width*.75f, scrollContainer.anchoredPosition.y);
            }

            foreach (LevelButton b in levelButtons)
            {
                b.RefreshDisplay();
            }

            // The static socialUnlockSet is cleared before every panel refreshes against the
            // current crown count.
            LevelSetLockedPanel.socialUnlockSet = null;

            foreach (LevelSetLockedPanel p in levelSetLockedPanels)
            {
                p.RefreshDisplay(crownsCollected);
            }

            //colour the 'complete' background
            if (communityLevelsBack != null)
            {
                Color completedColour = DTheme.Current.GetColorForTheme(DTheme.ThemeElement.ui_communityLevelComplete2);
                // Uses the theme colour with alpha forced to 0.5, so the background strip is half
                // transparent.
                completedColour.a = 0.5f;
                communityLevelsBack.color = completedColour;
            }

            // Visibility is recomputed after any scroll jump made above.
            UpdateVisibility();
        }
        else
        {
            foreach (LevelButton b in levelButtons)
            {
                b.RefreshDisplay();
            }
        }
    }

    /// <summary>
    /// Updates the visibility.
    /// </summary>
    private void UpdateVisibility()
    {
        // A grid is deactivated when it lies more than half its width plus a 60 margin beyond
        // either viewport edge. This is measured from the container's scroll offset and the
        // ScrollRect's width. Otherwise the grid is made active again.
        foreach (LevelSetGrid grid in levelSetGrids)
        {
            //if the grid is quite left or quite right of the visible viewport, disable the gameobject
            if (scrollContainer.anchoredPosition.x + grid.rectTransform.rect.width / 2 + 60f < -grid.rectTransform.anchoredPosition.x || grid.rectTransform.anchoredPosition.x - grid.rectTransform.rect.width / 2 - 60f > -scrollContainer.anchoredPosition.x + scrollRect.GetComponent<RectTransform>().rect.width)
            {
                grid.gameObject.SetActive(false);
            }
            else
            {
                grid.gameObject.SetActive(true);
            }
        }
    }

    


#region Button Events
    public void OnClickPlayLevel(int levelNum)
    {
        //only allow users to play complete levels, or the locked levels if they have earnt enough crowns
        if(!ScoreManager.IsSetLevelPlayed(Data.SetLevels[levelNum].id) && !ScoreManager.IsLevelUnlocked(levelNum, crownsCollected))
        {
            // The level has neither been played before nor been unlocked at the current crown
            // count, so the click does nothing.
            return;
        }

        if (menuType == UIMenus.LevelSelect)
        {
            //track the last played level (for visual setting)
            lastLevelWasCommunity = false;
            // Stored in prefs so the next opening of LevelSelect scrolls back to this level's
            // grid.
            lastLevelPlayed = levelNum;

            //let the level selector know the level they want to play so it can move onto the game screen
            LevelCommon.LoadSetLevel (levelNum);
            UIScreenManager.SwitchScreen(UIMenus.Game, 2f);

        }
        else if (menuType == UIMenus.MinimumBounceLevelSelect)
        {
            //track the last played level (for visual setting)
            lastLevelWasCommunity = false;
            // The minimum-bounce branch writes the same prefs keys as the set levels.
            lastLevelPlayed = levelNum;

            LevelCommon.LoadMinBounceSetLevel (levelNum);
            UIScreenManager.SwitchScreen(UIMenus.Game, 2f);
        }
    }

    public void OnClickPlayCommunityLevel(DCommunityLevel level, int levelNum)
    {
        //track the last played level (for visual setting)
        lastLevelWasCommunity = true;
        // Marked as community so the scroll calculation treats levelNum as an index into the
        // three-per-grid community grids.
        lastLevelPlayed = levelNum;

        LevelCommon.LoadCommunitySetLevel (level, levelNum);
        UIScreenManager.SwitchScreen(UIMenus.Game, 2f);
    }
#endregion

}
