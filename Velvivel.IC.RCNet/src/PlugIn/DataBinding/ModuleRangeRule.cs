/*
 * Validates a number typed into a WPF binding against Min and Max and one excluded value, and
 * builds an error message that quotes the range, step and exclusion. When ValueType is MinValue or
 * MaxValue, a bound can instead come from DataSource. A pump source keeps a minimum field just
 * below PMaxMPa and a maximum field just above PMinMPa. A move or dosino source supplies the upper
 * bound for a maximum field. These bounds are worked out on every call from the source's current
 * values.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using Velvivel.IC.RCNet.Flamingo.DataBinding;
using Velvivel.IC.RCNet.Generic.ManualControlUI.DataSource;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.Virgo.DataBinding;

namespace Velvivel.IC.RCNet.PlugIn.DataBinding
{
  [System.ComponentModel.Localizable(false)]
  public class ModuleRangeRule : ValidationRule
  {
    #region struct

    public enum RangeValueType
    {
      UnKnown,
      MinValue,
      MaxValue
    }

    #endregion
    public ModuleRangeRule()
    {
      Min = 0;
      Max = 0;
      DataSource = null;
      ValueType = RangeValueType.UnKnown;
    }

    public string Format { get; set; }
    public double Max { get; set; }
    public double Min { get; set; }
    public object DataSource { get; set; }
    public double ExcludedValue { get; set; }
    public double Step { get; set; }
    public RangeValueType ValueType { get; set; }

    /// <summary>
    /// Null or empty input is never parsed, so enteredValue stays 0.0 and is checked against the
    /// range like a typed zero.
    /// </summary>
    public override ValidationResult Validate(object value, CultureInfo cultureInfo)
    {
      double enteredValue = 0.0;
      try
      {
        // The input passes through Misc.ReplaceDecimalPoint before double.TryParse. A non-string
        // value makes the (string) cast throw, and the catch below reports that as illegal
        // characters.
        if (value != null && !string.IsNullOrEmpty(value.ToString()) && !double.TryParse(Misc.ReplaceDecimalPoint((string)value), out enteredValue))
        {
          return new ValidationResult(false, "Can not convert string value to double");
        }
      }
      catch (Exception ex)
      {
        return new ValidationResult(false, "Illegal characters or " + ex.Message);
      }
      // Local copies let the data-source limits apply to this call only, so the Min and Max
      // properties stay unchanged.
      var max = Max;
      var min = Min;
      if (ValueType != RangeValueType.UnKnown)
      {
        var pumpDataSource = DataSource as PumpDataSource;
        if (pumpDataSource != null)
        {
          switch (ValueType)
          {
            case RangeValueType.MinValue:
              // Worked example: PMaxMPa 40.0 gives 40.0 - 0.01f = 39.99000000022…, which rounds to
              // 39.99. Rounding strips the float error.
              max = Math.Round(pumpDataSource.PMaxMPa - 0.01f, 2);
              break;
            case RangeValueType.MaxValue:
              // Worked example: PMinMPa 0.0 gives min 0.01.
              min = Math.Round(pumpDataSource.PMinMPa + 0.01f, 2);
              break;
          }
        }
        else
        {
          var moveDataSource = DataSource as MoveDataSource;
          if (moveDataSource != null)
          {
            if (ValueType == RangeValueType.MaxValue)
            {
              max = moveDataSource.MaxVial;
            }
          }
          else
          {
            var dosinoDataSource = DataSource as DosinoDataSource;
            if (dosinoDataSource != null && ValueType == RangeValueType.MaxValue)
            {
              max = dosinoDataSource.MaxRate;
            }
          }
        }
      }
      string excludedText = ".";
      // An ExcludedValue of 999999 or more only drops the exclusion from the message; the equality
      // check below still compares against it.
      if (ExcludedValue < 999999.0)
      {
        excludedText = string.Format(" [excluded {0}].", ExcludedValue);
      }
      string stepText = ", step " + Step.ToString(Format, CultureInfo.InvariantCulture);
      // Step appears only in the message and never limits the accepted values.
      if (Step == -1.0)
      {
        stepText = "";
      }
      // ExcludedValue defaults to 0.0 because the constructor never sets it. An entered 0, or
      // empty input, then fails here.
      if (enteredValue == ExcludedValue)
      {
        return new ValidationResult(false, "Please enter an value in the range: " + min.ToString(Format, CultureInfo.InvariantCulture) + " to " + max.ToString(Format, CultureInfo.InvariantCulture) + stepText + excludedText);
      }
      if (enteredValue < min || enteredValue > max)
      {
        return new ValidationResult(false, "Please enter an value in the range: " + min.ToString(Format, CultureInfo.InvariantCulture) + " to " + max.ToString(Format, CultureInfo.InvariantCulture) + stepText + excludedText);
      }
      return new ValidationResult(true, null);
    }
  }
}
