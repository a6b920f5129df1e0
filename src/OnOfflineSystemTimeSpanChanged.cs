/*
 * Callback carrying a TimeSpan; WaterWheel uses it to apply offline drain and energy.
 */
using System;

public delegate void OnOfflineSystemTimeSpanChanged(TimeSpan timeSpan);
