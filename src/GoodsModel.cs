/*
 * Holds an item record as strings only: id, apple_id, price, name and desc.
 */
using UnityEngine;

public class GoodsModel : MonoBehaviour {
    public string id;
    public string apple_id;
    public string price;
    public string name;
    public string desc;
}
