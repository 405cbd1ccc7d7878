/*
 * Base behaviour for UI screen controllers, shared by game, menu and store screens through the
 * Manager singleton. When enabled, it makes itself the Manager's current GUI logic and, if its top
 * ancestor has a UIRoot, the current UI root. Subclasses override the empty virtual hooks to react
 * to task, reward, video, billing, purchase and localization events. OpenStore shows the shop
 * message for the menu's current car, and puchaseSuccess buys the car if the purchase succeeds.
 * ExitStore restores the pause menu and store camera and clears the store flags.
 */
using UnityEngine;

public abstract class GUILogic : MonoBehaviour {

	public GameObject uiRoot;
	public GameObject pnProgressPanelReference;
	public GameObject pnAchievements;
	public TweenScale cupButtonTweenScale;

    private bool reverseAnimation;
    
    private BackButtonStore backbutton;

    protected virtual void OnEnable () 
    {
        // The GUILogic enabled last replaces any earlier one as the Manager's current logic.
        MySingleton<Manager>.Instance.guiCurrentLogic = this;

        // transform.root is the topmost ancestor, or this object itself if it has no parent.
        uiRoot = this.transform.root.gameObject;
        if(!uiRoot.GetComponent<UIRoot>())
        {
            Debug.LogError(this.gameObject.name + " no tiene como padre raiz un componente UI Root.�Esto deberia pasar?");
        }
        else
        {
            // Without a UIRoot, currentUIRoot keeps whatever value it held before.
            MySingleton<Manager>.Instance.currentUIRoot = uiRoot;
        }

        // Asks Unity to free assets no longer referenced, each time a screen is enabled.
        Resources.UnloadUnusedAssets();

    }

    /// <summary>
    /// These hooks are empty, so a subclass only overrides the events it handles.
    /// </summary>
    public virtual void OnTaskFinished (Task finishedTask) {}

    public virtual void OnRewardClaimed(RewardItem reward) { }

    public virtual void OnVideoRewardsAvailabilityChanged(bool isAvailable) { }

    public virtual void OnVideoRewardsFinished(Task task) { }

    public virtual void BillerInitialized(UnibillState state) { }
    public virtual void UpdateLocalizeLabels() {}

    public virtual void PurchasesRestored(bool success) {}

    public virtual void PurchaseCompleted(Unibill.PurchaseEvent purchase) {}

    public virtual void PurchaseCanceled(PurchasableItem item) {}

    public virtual void PurchaseFailed(PurchasableItem item) { }

    public void OpenStore(Unibill.PurchaseEvent purchase = null)
    {

        Debug.LogError("keyCar" + MySingleton<Manager>.Instance.guiMenuLogic.currentCar.GetComponent<InfoCar>().id + "keyCarBought");
        // Needs guiMenuLogic with a currentCar that carries an InfoCar, since its id is read
        // twice. puchaseSuccess is passed as the callback.
        AMenu.mInstance.showOpenShopMsg(MySingleton<Manager>.Instance.guiMenuLogic.currentCar.GetComponent<InfoCar>().id, puchaseSuccess);

    }

    public void ExitStore()
    {
        // guiGameLogic is only set while a game screen exists, so from the menu this step is
        // skipped.
        if (MySingleton<Manager>.Instance.guiGameLogic != null)
            MySingleton<Manager>.Instance.guiGameLogic.ActivePauseMenu(true);

        if (MySingleton<Manager>.Instance.guiStoreLogic.mainCamera)
        {
            NGUITools.SetActive(MySingleton<Manager>.Instance.guiStoreLogic.mainCamera.gameObject, true);
        }

        //No estamos venięndo de la store
        MySingleton<Manager>.Instance.storeInitData.storeAlreadyLoaded = false;

        if (MySingleton<Manager>.Instance.guiStoreLogic.mainCamera)
        {
            // Both the camera's GameObject and component are turned back on. Nulling the reference
            // afterwards makes a repeat ExitStore skip both camera steps.
            MySingleton<Manager>.Instance.guiStoreLogic.mainCamera.enabled = true;
            MySingleton<Manager>.Instance.guiStoreLogic.mainCamera = null;
        }

        //Desactivamos la ajustes de la camaraStore

        GameObject passPartout = GameObject.Find("4Store");
        if (passPartout)
        {
            // Removes the object named "4Store" when it exists; nothing happens if it is absent.
            GameObject.Destroy(passPartout);
        }


        MySingleton<Manager>.Instance.storeInitData.storeFromCarPacks = false;

        MySingleton<Manager>.Instance.alreadyLoaded = false;
    }
    
    public virtual void ShowAchievementsPanel (AchievementManager.AchievementCategory category)
    {
        switch(category)
        {
            case AchievementManager.AchievementCategory.MULTIPLAYER:
                // Shows the panel only if it was not already shown for this category and the
                // category is not completed. Setting the flag afterwards makes later calls do
                // nothing. Categories other than these two are ignored.
                if(!MySingleton<Manager>.Instance.multiplayerShowedAchievements && !MySingleton<AchievementManager>.Instance.IsCategoryCompleted(category))
                {
                    NGUITools.SetActive(pnAchievements, true);
                    pnAchievements.GetComponent<AchievementsPanel>().Init(category);
                    MySingleton<Manager>.Instance.multiplayerShowedAchievements = true;
                }
                break;
                
            case AchievementManager.AchievementCategory.GENERAL:
                if(!MySingleton<Manager>.Instance.generalShowedAchievements && !MySingleton<AchievementManager>.Instance.IsCategoryCompleted(category))
                {
                    NGUITools.SetActive(pnAchievements, true);
                    pnAchievements.GetComponent<AchievementsPanel>().Init(category);
                    MySingleton<Manager>.Instance.generalShowedAchievements = true;
                }
                break;
        }
    }

    public void DelayReverseAnimation()
    {
        // Disabling first stops the running tween; rewinding it to its start lets PlayForward replay
        // it with the new 2 second delay.
        cupButtonTweenScale.enabled = false;
        cupButtonTweenScale.delay = 2;
        cupButtonTweenScale.ResetToBeginning();
        cupButtonTweenScale.PlayForward();
    }

	/// <summary>
	/// Callback from the shop message; when success is false nothing is bought.
	/// </summary>
	private void puchaseSuccess(bool success){
   		if (success)
   		{
   			MySingleton<Manager>.Instance.guiMenuLogic.PurchaseCar();
		}
		    
	}

}
