/*
 * Dialog type that adds no behaviour beyond the base Dialog class.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseOfferDialog : Dialog
{
}
