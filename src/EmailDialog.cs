/*
 * Dialog whose email button sends a message with empty subject and body to a fixed support
 * address.
 */
using UnityEngine;

public class EmailDialog : Dialog
{
    // Use this for initialization
    protected override void Start () {
        base.Start ();
    }

    public void OnClickEmail () {
        string subject = string.Empty;
        string body = string.Empty;
        string toaddress = "support@mail.example";
        UnitySentEmail.Send (subject, body, toaddress);
    }
}
