using System;
using System.Collections.Generic;
using System.Linq;

public class Lottery
{
  private Random _random;

  /// <summary>
  /// Initializes a new instance of the <see cref="Lottery"/> class.
  /// </summary>
  public Lottery() : this(new Random()) {}

  /// <summary>
  /// Initializes a new instance of the <see cref="Lottery"/> class.
  /// </summary>
  /// <param name="random">Random number provider</param>
  public Lottery(Random random)
  {
    _random = random;
  }

  /// <summary>
  /// Choose one item of the given list
  /// </summary>
  /// <param name="probabilities">Occurence probability (percent) of each index.</param>
  /// <returns>The chosen index</returns>
  public int ChooseOne(IList<float> probabilities)
  {
    // Draws a value in [0, 100) and subtracts each percentage in turn. For example, {30, 50} with
    // a draw of 65 gives 35, then below zero, so index 1.
    float random = (float)(_random.NextDouble() * 100f);
    for (int index = 0; index < probabilities.Count; index++)
    {
      random -= probabilities[index];
      if (random < 0) return index;
    }
    // Reached when the percentages sum to under 100 and the draw lands in the remainder, e.g. a
    // draw of 90 with {30, 50}.
    return -1;
  }

  /// <summary>
  /// Choose one item of the given list
  /// </summary>
  /// <param name="values">The values</param>
  /// <param name="probabilities">Occurence probability (percent) of each index.</param>
  /// <param name="defaultValue">The default value for the event where the lottery failed.</param>
  /// <returns>The chosen value or the default value if lottery failed.</returns>
  public T ChooseOne<T>(IList<T> values, IList<float> probabilities, Func<T> defaultValue)
  {
    int index = ChooseOne(probabilities);
    // An index past the values list, or -1, yields the default value.
    if (index >= 0 && index < values.Count)
      return values[index];

    return defaultValue();
  }

  /// <summary>
  /// Choose one item of the given list
  /// </summary>
  /// <param name="values">The values</param>
  /// <param name="probabilities">Occurence probability (percent) of each index.</param>
  /// <returns>The chosen value or the default value if lottery failed.</returns>
  public T ChooseOne<T>(IList<T> values, IList<float> probabilities)
  {
    return ChooseOne(values, probabilities, () => default(T));
  }

  /// <summary>
  /// Choose one item of the given list
  /// </summary>
  /// <param name="values">The values</param>
  /// <param name="defaultValue">The default value for the event where the lottery failed.</param>
  /// <returns>The chosen value or the default value if lottery failed.</returns>
  public T ChooseOne<T>(IList<T> values, Func<T> defaultValue)
  {
    // Create uniform probabilities
    var probabilities = new List<float>();
    float sum = 0;
    // Every value but the last gets 100 / Count. The last gets whatever remains, so the shares
    // total exactly 100, e.g. 33.333, 33.333 and 33.334 for three values.
    float probability = (100f / values.Count);
    for (int index = 0; index < values.Count - 1; index++)
    {
      probabilities.Add(probability);
      sum += probability;
    }
    probabilities.Add(100 - sum);

    return ChooseOne(values, probabilities, defaultValue);
  }

  /// <summary>
  /// Choose one item of the given list
  /// </summary>
  /// <param name="values">The values</param>
  /// <returns>The chosen value or the default value if lottery failed.</returns>
  public T ChooseOne<T>(IList<T> values)
  {
    return ChooseOne(values, () => default(T));
  }
}
