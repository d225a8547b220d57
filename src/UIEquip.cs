/*
 * Data holder pairing an equip id and BodyPart with its object and drag slot.
 */
using UnityEngine;

class UIEquip
{
    public int nID;
    public BodyPart eBodyPart;
    public GameObject obj;
    public OneItemDragEvent slot;
}
