/*
 * Only a click delegate type and one event, button_k, which nothing here raises.
 */
using UnityEngine;

public class control_help {

	public delegate void OnClickEvent();
	public event OnClickEvent button_k;
}
