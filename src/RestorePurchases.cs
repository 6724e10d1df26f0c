/*
 * Starts a cloud fetch on tap and relays its success or failure to the two UnityEvents set in the
 * inspector. Awake deactivates its own object, so the button stays hidden until other code
 * activates it. OnDestroy removes both handlers from the static actions.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using WelbeVel.iCloud;

public class RestorePurchases : MonoBehaviour, IPointerClickHandler
{
    public UnityEvent RestoreGameDataFromCloud;
    public UnityEvent FailedRestoreDataFromCloud;

    public void OnPointerClick(PointerEventData eventData)
    {
        // OnLoadedDataCompleted is set to null after it fires, so the success handler has to be
        // added again on every tap.
        iCloudGameSaving.LoadData();
        // Each handler is subscribed once, however often the button is tapped.
        iCloudGameSaving.OnLoadedDataCompleted -= OnRestored;
        iCloudGameSaving.OnLoadedDataCompleted += OnRestored;
        iCloudGameSaving.OnFaildLoadedData -= OnRestoreFailed;
        iCloudGameSaving.OnFaildLoadedData += OnRestoreFailed;
    }

    private void OnRestored()
    {
        if (RestoreGameDataFromCloud != null)
        {
            RestoreGameDataFromCloud.Invoke();
        }
    }

    private void OnRestoreFailed()
    {
        if (FailedRestoreDataFromCloud != null)
        {
            FailedRestoreDataFromCloud.Invoke();
        }
    }

    private void OnDestroy()
    {
        iCloudGameSaving.OnLoadedDataCompleted -= OnRestored;
        iCloudGameSaving.OnFaildLoadedData -= OnRestoreFailed;
    }
    private void Awake()
    {
        gameObject.SetActive(false);
    }
}
