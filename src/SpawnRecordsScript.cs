/*
 * Places a record marker once per run when this object's x position first reaches the stored
 * distance record, and labels it with the localized record text; each restart re-reads the record
 * and re-arms the marker.
 */
using UnityEngine;

public class SpawnRecordsScript : MonoBehaviour
{
    public GameObject distanceRecordPrefab;
    public Transform parent;
    
    private int maxDistanceRecord;
    private bool alreadySpawned;

    void Awake ()
    {
        Init();
        EventManager.GameRestarted.Subscribe( Init );
    }

    void Init ()
    {
        alreadySpawned = false;
        // A missing key gives 0, which turns off spawning in Update.
        maxDistanceRecord = PlayerPrefs.GetInt("distance_record");
    }

    void Update ()
    {
        if (maxDistanceRecord > 0)
        {
            // Spawns on the first frame at or past the record distance; alreadySpawned keeps it to
            // once per run.
            if ( maxDistanceRecord <= (int)transform.position.x && !alreadySpawned)
            {
                alreadySpawned = true;

                // The marker keeps the prefab's own z, so its depth is kept while x and y follow
                // this object.
                GameObject g = Instantiate(distanceRecordPrefab, new Vector3(transform.position.x, transform.position.y, distanceRecordPrefab.transform.position.z), Quaternion.identity, parent);
                g.GetComponentInChildren<TextMesh>().text = string.Format(LocalizationManager.Instance.GetLocalizedValue("distance_record_label"),maxDistanceRecord);
            }
        }
    }
}
