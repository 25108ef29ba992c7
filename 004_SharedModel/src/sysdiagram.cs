/*
 * Holds a named, numbered record with an owner id, optional version and raw byte definition.
 */
using System;

namespace SharedModel
{
    public class sysdiagram
    {
    public string name { get; set; }
    public int principal_id { get; set; }
    public int diagram_id { get; set; }
    public Nullable<int> version { get; set; }
    public byte[] definition { get; set; }
    }
}
