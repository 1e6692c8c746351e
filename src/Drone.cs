/*
 * Each physics step moves the drone a fraction of the remaining gap toward a point 6 units above
 * the player.
 */
using UnityEngine;

public class Drone : MonoBehaviour
{
    public DroneData[] droneDataAssets;
    private Transform target;
    public int droneID;

    void Start()
    {
        target = GameObject.Find("player(Clone)").transform;
        droneID = PlayerPrefs.GetInt("EquipedD");
    }
    private void FixedUpdate()
    {
        // droneID is used 1-based here.
        transform.position = Vector3.Lerp(transform.position, target.position + new Vector3(0, 6.0f, 0), Time.deltaTime * droneDataAssets[droneID - 1].speed);
    }
}
