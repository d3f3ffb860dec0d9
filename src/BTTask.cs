/*
 * Core of a small behaviour tree in which every node keeps an ordered child list and reports
 * success or failure from Perform. A sequence succeeds only when none of its non-null children
 * fails, and a selector succeeds on its first successful child. BTTrue always succeeds, and the
 * base Perform always fails. Trees are built top-down through the Add helpers.
 */
using Stopwatch = System.Diagnostics.Stopwatch;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BTTask
{
    /// <summary>
    /// Order matters: composites and Perform(int) address children by position.
    /// </summary>
    public List<BTTask> m_Children = new List<BTTask>();

    /// <summary>
    /// Each helper appends and returns the child rather than this node, so
    /// root.AddSequence().Add(x) puts x under the new sequence.
    /// </summary>
    public BTTask Add(BTTask InTask) { m_Children.Add(InTask); return InTask; }
    public BTTask AddSelector() { BTTask task = new BTSelector(); m_Children.Add(task); return task; }
    public BTTask AddSequence() { BTTask task = new BTSequence(); m_Children.Add(task); return task; }
    public BTTask AddTrue() { BTTask task = new BTTrue(); m_Children.Add(task); return task; }

    public virtual bool Perform() { return false; }

    /// <summary>
    /// Runs only the child at the given index; an out-of-range index or null slot yields false
    /// instead of throwing, so a condition node with no child fails.
    /// </summary>
    protected bool Perform(int InOrder)
    {
        if (0 > InOrder || m_Children.Count <= InOrder)
        {
            return false;
        }

        BTTask task = m_Children[InOrder];
        if (null == task)
        {
            return false;
        }
        return task.Perform();
    }
}

public class BTSequence : BTTask
{
    /// <summary>
    /// Stops at the first failing child, so later children do not run. Null children are skipped,
    /// and an empty sequence succeeds.
    /// </summary>
    public override bool Perform()
    {
        int nCount = m_Children.Count;
        for (int i = 0; i < nCount; ++i)
        {
            BTTask task = m_Children[i];
            if (null == task)
            {
                continue;
            }

            if (false == task.Perform())
            {
                return false;
            }
        }

        return true;
    }
}

public class BTSelector : BTTask
{
    /// <summary>
    /// Tries children in order until one succeeds. Null children are skipped, and an empty selector
    /// fails.
    /// </summary>
    public override bool Perform()
    {
        int nCount = m_Children.Count;
        for (int i = 0; i < nCount; ++i)
        {
            BTTask task = m_Children[i];
            if (null == task)
            {
                continue;
            }

            if (true == task.Perform())
            {
                return true;
            }
        }

        return false;
    }
}

/// <summary>
/// As the last child of a BTSelector it makes that selector succeed even when every earlier child
/// fails.
/// </summary>
public class BTTrue : BTTask
{
    public override bool Perform()
    {
        return true;
    }
}
