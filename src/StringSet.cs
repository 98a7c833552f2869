/*
 * A named HashSet of strings with no added members.
 */
using System.Collections.Generic;
using UnityEngine;

public class StringSet : HashSet<string> {
}
