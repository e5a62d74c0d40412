/*
 * Plain holder of three string fields, each starting as empty rather than null.
 */
using UnityEngine;

public class EquipLVDate
{
    public string SuitID = string.Empty;
    public string NoZi = string.Empty;
    public string Zi = string.Empty;
}
