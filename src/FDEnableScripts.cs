/*
 * Hides the listed candles at Start: their renderer, collider and the renderers of their first two
 * children. When the event starts, it shows them again and enables each candle script.
 */
using UnityEngine;

[System.Serializable]
public class FDEnableScripts : FDEvent
{
	public FDCandle[] candles;
	
	void Start()
	{
		foreach (FDCandle candle in candles) {
			candle.renderer.enabled = false;
			candle.collider.enabled = false;
			candle.transform.GetChild(0).renderer.enabled = false;
			candle.transform.GetChild(1).renderer.enabled = false;
		}
	}

	/// <summary>
	/// Every candle needs children 0 and 1, or GetChild throws here and at Start.
	/// </summary>
	protected internal override void StartEvent() 
	{
		base.StartEvent();
		foreach (FDCandle candle in candles) {
			candle.enabled = true;
			candle.renderer.enabled = true;
			candle.collider.enabled = true;
			candle.transform.GetChild(0).renderer.enabled = true;
			candle.transform.GetChild(1).renderer.enabled = true;
		}
	}
}
