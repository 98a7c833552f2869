/*
 * A named HashSet of integers with no added members.
 */
using System.Collections.Generic;
using UnityEngine;

public class IntSet : HashSet<int> {
}
