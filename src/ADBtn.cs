/*
 * Banner button whose action switches on the assigned turnTable object.
 */
using UnityEngine;

public class ADBtn : UIBannerMovement
{
    public GameObject turnTable;

    Vector2 asdf;

    public override void WhatToDo()
    {
        turnTable.SetActive(true);
    }
}
