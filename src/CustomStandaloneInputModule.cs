/*
 * Exposes the input module's last pointer event data for the left mouse button.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CustomStandaloneInputModule : StandaloneInputModule
{
    public PointerEventData GetPointerData()
    {
        return GetLastPointerEventData(kMouseLeftId);
    }
}
