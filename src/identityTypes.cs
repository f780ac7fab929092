/*
 * Lists five identity kinds; ghost is the default zero value.
 */
using System;

[Serializable]
public enum identityTypes
{
    ghost,
    nymphe,
    soldier,
    wolf,
    child
}
