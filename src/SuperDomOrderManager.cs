/*
 * Keeps per-instance order state for one account, instrument and SuperDom control, alongside
 * static dictionaries keyed by string that every instance shares. OrderIndex groups orders by
 * string keys, by price and by numeric id. StrategyRegistry looks up ATM strategies by name or id.
 * OrderQueue is a fixed ring buffer that the manager uses for two queues of orders.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Documents;
using NinjaTrader.Cbi;
using NinjaTrader.Core;
using NinjaTrader.Gui;
using NinjaTrader.NinjaScript;

internal partial class SuperDomOrderManager
{
	private readonly string name;

	private readonly string key;

	/// <summary>
	/// Static counters are shared by all managers in the process, unlike per-object fields such as
	/// instanceId.
	/// </summary>
	private static int instanceCount;

	private int instanceId;

	private static int sharedCounter1;

	private Account account;

	private string accountName;

	private int number1;

	private Instrument instrument;

	private string instrumentName;

	private string text1;

	private readonly string text2;

	private string text3;

	private FileLogger logger;

	private NinjaTrader.Gui.SuperDom.SuperDomControl superDom;

	private static int sharedCounter2;

	private int number2;

	/// <summary>
	/// Static plain Dictionary instances shared by every manager. Dictionary does not support
	/// concurrent writes, so access from several threads must be serialized by a lock.
	/// </summary>
	private static Dictionary<string, bool> flagsByKey1;

	private static Dictionary<string, bool> flagsByKey2;

	private static Dictionary<string, string> textsByKey;

	private string text4;

	private object syncRoot1;

	private static Dictionary<string, MarketPosition> positionsByKey;

	private static Dictionary<string, int> quantitiesByKey;

	/// <summary>
	/// Two-level map: a string key selects an inner map, whose int key selects a position-is-flat
	/// callback.
	/// </summary>
	private static Dictionary<string, Dictionary<int, NinjaTrader.NinjaScript.SuperDomColumns.SuperDOMSeries.SuperDOMSeriesUtils.OnPositionIsFlatDelegateType>> flatCallbacks;

	private object syncRoot2;

	private bool flag1;

	private static int sharedCounter3;

	private OrderIndex orderIndex;

	private static StrategyRegistry strategyRegistry;

	private bool flag2;

	private Dictionary<string, Account> accountsByName;

	private int number3;

	private OrderQueue<Order> orderQueue1;

	private OrderQueue<Order> orderQueue2;

	private static int sharedCounter4;

	private ExitMode exitMode;

	private int number4;

	private DateTime time1;

	/// <summary>
	/// Volatile, so each thread reads the latest written value. A separate check and then a set are
	/// still not atomic together.
	/// </summary>
	private volatile bool busy;

	private int number5;

	private TimeInForce timeInForce;

	private DateTime time2;

	private bool flag3;

	private bool flag4;

	private bool flag5;

	private bool flag6;

	private int number6;

	private int number7;

	private string text5;

	private System.Windows.Media.Brush brush1;

	private System.Windows.Media.Brush brush2;

	private int number8;

	private bool flag7;

	private bool flag8;

	private bool flag9;

	private bool flag10;

	private AtmStrategySelectionMode atmSelectionMode;

	private bool flag11;

	private bool flag12;

	private string text6;

	private AtmStrategy atmStrategy;

	private bool flag13;

	private Dictionary<long, Order> ordersById;

	private Dictionary<long, AtmStrategy> atmStrategiesById;

	private int number9;

	public partial class StrategyRegistry
	{
		/// <summary>
		/// The same strategies can be reached two ways, by name or by numeric id, so both maps must
		/// be kept in step when entries change.
		/// </summary>
		private Dictionary<string, AtmStrategy> strategiesByName;

		private Dictionary<long, AtmStrategy> strategiesById;

		private bool flag1;

		private bool flag2;

		private object syncRoot;

		private static string sharedText;
	}

	public partial class OrderIndex
	{
		private Dictionary<string, Order> ordersByKey1;

		private Dictionary<string, Order> ordersByKey2;

		private Dictionary<string, Order> ordersByKey3;

		private Dictionary<string, Order> ordersByKey4;

		private Dictionary<string, Order> ordersByKey5;

		private Dictionary<string, Order> ordersByKey6;

		/// <summary>
		/// Prices are double keys matched by exact equality, so 100.25 and 100.2500000001 land in
		/// different lists.
		/// </summary>
		private Dictionary<double, List<Order>> ordersByPrice1;

		private Dictionary<double, List<Order>> ordersByPrice2;

		private Dictionary<double, List<Order>> ordersByPrice3;

		private Dictionary<string, Order> ordersByKey7;

		private Dictionary<long, Order> ordersById;

		private Dictionary<long, int> countsById;

		private Dictionary<string, AtmStrategySelectionMode> selectionModesByKey;

		private Dictionary<long, AtmStrategySelectionMode> selectionModesById;

		private bool flag1;

		private bool flag2;

		private bool flag3;

		private string text1;

		private AtmStrategy atmStrategy;

		/// <summary>
		/// Public field, so any caller can change the default selection mode without a setter.
		/// </summary>
		public AtmStrategySelectionMode DefaultSelection;

		private double value1;

		private double value2;

		private object syncRoot;

		private int number1;

		private string text2;

		private string text3;

		private int number2;

		private string text4;

		private Dictionary<long, double> pricesById;
	}

	public partial class OrderQueue<T> : IEnumerable<T>, System.Collections.IEnumerable
	{
		/// <summary>
		/// Ring buffer: head marks the oldest item, tail the next write slot, count the live items
		/// and capacity the array size used for wrapping.
		/// </summary>
		private T[] items;

		private int head;

		private int tail;

		private int count;

		private int capacity;

		/// <summary>
		/// Public int field that any caller can read or change directly.
		/// </summary>
		public int Version;

		/// <summary>
		/// Lazy iterator that yields count items starting at head, wrapping modulo capacity. With
		/// head 3, capacity 4 and count 2, it yields items[3] and then items[0]. When count is 0
		/// the loop body never runs, so a capacity of 0 causes no division.
		/// </summary>
		public IEnumerator<T> GetEnumerator()
		{
			for (int i = 0; i < count; i++)
				yield return items[(head + i) % capacity];
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	/// <summary>
	/// Off is 0, so an unassigned ExitMode field defaults to Off.
	/// </summary>
	public enum ExitMode
	{
		Off = 0,
		On = 1
	}
}
