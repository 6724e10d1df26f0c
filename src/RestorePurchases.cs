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
        iCloudGameSaving.LoadData();
        iCloudGameSaving.OnLoadedDataCompleted += () =>
        {
            if (RestoreGameDataFromCloud != null)
            {
                RestoreGameDataFromCloud.Invoke();
            }
        };
        iCloudGameSaving.OnFaildLoadedData += () =>
        {
            if (FailedRestoreDataFromCloud != null)
            {
                FailedRestoreDataFromCloud.Invoke();
            }
        };
    }
    private void Awake()
    {
        gameObject.SetActive(false);
    }
}
