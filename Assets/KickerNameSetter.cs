/*
 * Writes a first name and a last name into two separate Text fields.
 */
using Evmefen.Shared.Entities;
using UnityEngine;
using UnityEngine.UI;

public class KickerNameSetter : MonoBehaviour
{
    public Text VornameText;
    public Text NachnameText;

    public void SetName(string vorname, string nachname)
    {
        VornameText.text = vorname;
        NachnameText.text = nachname;
    }
}
