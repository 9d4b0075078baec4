/*
 * Marks a class with an integer packet code and a text description, both set once in the
 * constructor and then readable only.
 */
using System;

[AttributeUsage(AttributeTargets.Class)]
public class PacketHandlerAttribute : Attribute
{
    protected int m_code;
    protected string m_desc;

    public int Code { get { return m_code; } }
    public string Description { get { return m_desc; } }

    public PacketHandlerAttribute(int code, string desc)
    {
        m_code = code;
        m_desc = desc;
    }
}
