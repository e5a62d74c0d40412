/*
 * Holds the title and awards text blocks of a user control; this class only declares the fields.
 */
using UnityEngine;
using AldaRix.GameEngine.SilverLight;
using AldaRix.GameEngine.Logic;
using Server.Data;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework;
using AldaRix.GameEngine;

public class RiChangPaTaSaodangItem : UserControl
{
    public TextBlock TxtTitle;
    public TextBlock TxtAwards;

    public RiChangPaTaSaodangItem()
    {
    }
}
