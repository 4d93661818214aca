/*
 * A single-field record holding one DateTime day value.
 */
using System;

namespace Service.Models.AppDbContext;

public class DirDay
{
    public DateTime DayValue { get; set; }
}
