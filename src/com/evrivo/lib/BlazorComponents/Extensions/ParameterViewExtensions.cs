/*
 * Tells whether incoming parameters change a named value: false when the name is absent, otherwise
 * true when the default equality of T finds the two values unequal.
 */
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;

namespace com.evrivo.lib.BlazorComponents.Extensions;

public static class ParameterViewExtensions
{
  public static bool DidParameterChange<T>(this ParameterView parameters, string parameterName, T parameterValue)
  {
    return parameters.TryGetValue<T>(parameterName, out var prevValue) &&
      !EqualityComparer<T>.Default.Equals(prevValue, parameterValue);
  }
}
