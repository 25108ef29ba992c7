/*
 * Stores an operation name and its integer time spent, keyed by id.
 */
using System;

namespace SharedModel
{
    public class PerformanceMeter
    {
    public System.Guid ID { get; set; }
    public string OperationName { get; set; }
    public int TimeSpent { get; set; }
    }
}
