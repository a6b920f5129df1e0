/*
 * Simulates a clickable water wheel whose power drains every frame and is topped up by mouse
 * clicks, capped at a capacity. The fraction of capacity filled drives the smoothed rotation
 * speed, the spray stage chosen on SprayManager, and the water energy added to EnergyManager.
 * OnInit subscribes to offline time spans, then loads levels and power from DataManager and
 * derives capacity and energy rate through GameTool. Power and levels are written back to
 * DataManager whenever they change.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Receives current power and the capacity truncated to an int.
/// </summary>
public delegate void WaterWheelPowerChangedEventHandler(float power, int capacity);

public class WaterWheel : Singleton<WaterWheel>
{
    [SerializeField, Tooltip("每秒減少的Power")]
    float _reducePowerPerSecond = 3f;
    [SerializeField, Tooltip("旋轉速度")]
    float _rotateSpeed = 300f;
    [SerializeField, Tooltip("最小增加的Power")]
    int _minAddPowerValue = 2;
    [SerializeField, Tooltip("Power狀態")]
    WaterWheelStatus[] _powerStatus = null;
    [SerializeField, Tooltip("Energy狀態")]
    WaterWheelStatus[] _energyStatus = null;

    [Header("UI")]
    [SerializeField]
    Slider _powerSlider = null;
    [SerializeField]
    Text _capacityText = null;
    [SerializeField]
    Text _curPowerText = null;
	[SerializeField]
	float _rotateSpeedFactor;

    float _curPower;
    public float CurPower {
        get {
            return _curPower;
        } private set {
            _curPower = value;
            if (PowerChanged != null)
                PowerChanged(_curPower, (int)Capacity);
            DataManager.WaterWheelPower = _curPower;
        }
    }
    public float Capacity { get; private set; }
    public float WaterEnergyPerSecond { get; private set; }
    public int CapacityLevel { get; private set; }
    public int EnergyLevel { get; private set; }
    public float PowerPercent { get { return _curPower / Capacity; } }

    public event WaterWheelPowerChangedEventHandler PowerChanged;

    protected override void OnInit()
    {
        OfflineSystem.TimeSpanChanged += OnOfflineSystemTimeSpanChanged;
        CapacityLevel = DataManager.WaterWheelCapacityLevel;
        EnergyLevel = DataManager.WaterWheelEnergyLevel;
        CurPower = DataManager.WaterWheelPower;
        Capacity = GameTool.GetWaterWheelCapacity(CapacityLevel);
        WaterEnergyPerSecond = GameTool.GetWaterWheelWaterEnergyPerSecond(EnergyLevel);
        _capacityText.text = Capacity.ToString();
    }
    void Update()
    {
        // Energy is earned from this frame's fill fraction before the drain lowers it.
        AddWater(Time.deltaTime);
        ReducePower(Time.deltaTime);
        SetPowerSlider();
        Rotate(Time.deltaTime);
        PhasedSpray();

    }
    private void PhasedSpray(){
        // Bands on the smoothed factor select the spray stage, e.g. 0.5 falls in the 0.2 to 0.6
        // band and calls stage3.
        if(_rotateSpeedFactor<0.04f && _rotateSpeedFactor>0.01f){
            SprayManager.Instance.stage1();
        }
        if(_rotateSpeedFactor<0.2f && _rotateSpeedFactor >=0.04f){
            SprayManager.Instance.stage2();
        }
        else if(_rotateSpeedFactor<0.6f && _rotateSpeedFactor >=0.2f){
            SprayManager.Instance.stage3();
        }
        else if(_rotateSpeedFactor<0.8f && _rotateSpeedFactor >=0.6f){
            SprayManager.Instance.stage4();
        }
        else if(_rotateSpeedFactor<0.9f && _rotateSpeedFactor >=0.8f){
            SprayManager.Instance.stage5();
        }
        else if(_rotateSpeedFactor<=1f && _rotateSpeedFactor>=0.9f){
            SprayManager.Instance.stage6();
        }
        else if(_rotateSpeedFactor <0.01f)
            SprayManager.Instance.stage0();
    }

    void Rotate(float deltaTime)
    {
        // Lerp with t equal to deltaTime closes that fraction of the gap: factor 0, target 1 and
        // deltaTime 0.02 give 0.02, so the wheel eases up and down.
        _rotateSpeedFactor = Mathf.Lerp (_rotateSpeedFactor,PowerPercent,deltaTime);
        // Degrees per second about z equal _rotateSpeed times the factor, 300 at full factor with
        // defaults.
        CacheTF.Rotate(0, 0, _rotateSpeed * _rotateSpeedFactor * deltaTime);
    }

    void ReducePower(float deltaTime)
    {
        // Clamped so power never goes negative; default drain is 3 per second.
        CurPower = Mathf.Max(CurPower - _reducePowerPerSecond * deltaTime, 0);
    }

    void SetPowerSlider()
    {
        _powerSlider.value = PowerPercent;
        // Rounded up so any leftover fraction of power still shows as at least 1.
        _curPowerText.text = "Speed: " + Mathf.CeilToInt(_curPower);
    }

    void AddWater(float deltaTime)
    {
        // An empty wheel produces no water energy.
        if (PowerPercent <= 0)
            return;
        // Base rate times one plus the bonus: bonus 0.5, rate 10, deltaTime 0.02 give 0.3 energy.
        float addAmountPercent = (1 + GetAddEnergyPercent(PowerPercent));
        float waterEnergy = WaterEnergyPerSecond * addAmountPercent * deltaTime;
        EnergyManager.Instance.WaterEnergy += waterEnergy;
    }

    void OnMouseDown()
    {
        // Clicks landing on UI, or made outside the WaterWheel state, are ignored.
        if (EventSystem.current.IsPointerOverGameObject ())
			return;

		if (GameManager.Instance.State != EnumGameState.WaterWheel)
			return;

        AddPower();
    }

    void AddPower()
    {
        float percent = GetAddPowerPercent(PowerPercent);
        // Capacity 100 and bonus 0.1 give 10; anything below _minAddPowerValue is raised to it,
        // and the total is capped at capacity.
        int value = Mathf.RoundToInt(Capacity * percent);
        value = Mathf.Max(_minAddPowerValue, value);
        CurPower = Mathf.Min(value + CurPower, Capacity);
    }

    float GetAddPowerPercent(float percent)
    {
        for (int i = 0, count = _powerStatus.Length; i < count; i++) {
            WaterWheelStatus status = _powerStatus[i];
            if (status.InRange(percent))
                return status.Percent;
        }
        return 0;
    }

    float GetAddEnergyPercent(float percent)
    {
        for (int i = 0, count = _energyStatus.Length; i < count; i++) {
            WaterWheelStatus status = _energyStatus[i];
            if (status.InRange(percent))
                return status.Percent;
        }
        return 0;
    }

    public void UpgradeCapacity()
    {
        ++CapacityLevel;
        DataManager.WaterWheelCapacityLevel = CapacityLevel;
        // Capacity grows by a flat per-level amount from Config; current power is left unchanged.
        Capacity += Config.WaterWheelCapacityUpgradeAbilityPerLevel;
        _capacityText.text = Capacity.ToString();
    }

    public void UpgradeEnergy()
    {
        ++EnergyLevel;
        DataManager.WaterWheelEnergyLevel = EnergyLevel;
        // Rate grows by a flat per-level amount; no text shows it, so none is refreshed.
        WaterEnergyPerSecond += Config.WaterWheelWaterEnergyUpgradeAbilityPerLevel;
    }

    void OnOfflineSystemTimeSpanChanged(TimeSpan timeSpan)
    {
        // Offline seconds are capped, and energy accrues at the base rate, without the status
        // bonus, only while power lasts: power 30 with drain 3 lasts 10 s, so 60 s away yields
        // rate times 10 and zero power, while 4 s yields rate times 4 and power 18.
        float offlineSeconds = Mathf.Min((float)timeSpan.TotalSeconds, OfflineSystem.Instance.WaterWheelOfflineSecondsLimit);
        float curPower = _curPower;
        float maxPowerOfflineSeconds = curPower / _reducePowerPerSecond;
        float waterEnergy = WaterEnergyPerSecond * offlineSeconds;
        if (offlineSeconds > maxPowerOfflineSeconds)
        {
            waterEnergy = WaterEnergyPerSecond * maxPowerOfflineSeconds;
            curPower = 0;
        }
        else
        {
            waterEnergy = WaterEnergyPerSecond * offlineSeconds;
            curPower -= _reducePowerPerSecond * offlineSeconds;
        }
        CurPower = curPower;
        EnergyManager.Instance.WaterEnergy += waterEnergy;
    }
}
