/*
 * Lists ten database column names, numbered 0 to 9 in order.
 */
using UnityEngine;

public enum DBColumn
{
    username,
    userID,
    question,
    ID,
    icon,
    iconname,
    iconimage,
    bytes_current, 
    bytes_total, 
    XML
}
