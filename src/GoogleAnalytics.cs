/*
 * Holds a GoogleAnalyticsV3 reference in a public field.
 */
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
    public GoogleAnalyticsV3 googleAnalytics;
}
