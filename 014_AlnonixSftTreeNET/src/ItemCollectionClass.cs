/*
 * Holds the direct child items of one owning item in an SftTree and keeps three structures in
 * step: the CollectionBase list, a sibling chain through m_PreviousInList and m_NextInList, and
 * per-collection counts of all descendants and of displayed descendants. Every insertion goes
 * through InsertItem and every single-item removal through RemoveAt. These relink neighbours, push
 * count changes up through each ancestor's Children collection, and adjust control state such as
 * TopItem, focus, the selection anchor and the scrollbar before repainting. Copy and Move pick a
 * destination and hand the work to ItemClass insert, copy and remove methods or to Add. Sort
 * rebuilds the list by clearing it and re-adding the items in sorted order.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
    [Description("An instance of the ItemCollectionClass class represents an item collection."), ToolboxItem(false)]
    public class ItemCollectionClass : CollectionBase, IOwningControl, IOwningControlBase
    {
        /// <summary>
        /// Set once by the constructor. Every counter walk, repaint and control-state update starts
        /// from these two references.
        /// </summary>
        private SftTree m_OwningControl;
        private ItemClass m_OwningItem;

        /// <summary>
        /// Re-declared to carry attributes that keep it out of designer serialization and property
        /// saving; both accessors forward straight to CollectionBase.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), SavePropsAttribute(false)]
        public new int Capacity
        {
            get { return base.Capacity; }
            set { base.Capacity = value; }
        }

        /// <summary>
        /// Count of items in this collection plus all their descendants at any depth. It is changed
        /// by increments in UpdateOwningItemTotalItems, never recounted.
        /// </summary>
        private int m_TotalItems = 0;
        /// <summary>
        /// Count of rows the tree shows for this collection: its items plus the descendants of
        /// expanded items. It is changed by UpdateOwningItemVisibleItems and zeroed by
        /// CollapsingParent and ClearAllItems.
        /// </summary>
        private int m_VisibleItems = 0;

        internal ItemCollectionClass(SftTree owningControl, ItemClass owningItem)
        {
            m_OwningControl = owningControl;
            m_OwningItem = owningItem;
        }

        [Browsable(false)]
        SftTree IOwningControl.OwningControl { get { return m_OwningControl; } }

        internal SftTree OwningControl { get { return m_OwningControl; } }

        [Browsable(false)]
        AlnonixUserControl IOwningControlBase.OwningControl { get { return m_OwningControl; } }

        internal ItemClass OwningItem { get { return m_OwningItem; } }

        /// <summary>
        /// Subtracts the owning item's whole child total from its own level and from every
        /// ancestor, so the subtree stops counting. An already-zero total is skipped.
        /// </summary>
        internal void ClearOwningItemTotalItems(bool freeCollection)
        {
            ItemClass owningItem;

            owningItem = m_OwningItem;
            if (owningItem.Children.TotalItems > 0)
                UpdateOwningItemTotalItems(-owningItem.Children.TotalItems, freeCollection);
        }

        /// <summary>
        /// Walks from the owning item up the OwningItem chain and adds incr to each level's
        /// Children total. For example, inserting an item that has 2 descendants under C, whose
        /// parent is P under root R, adds 3 to the totals of C, P and R.
        /// </summary>
        internal void UpdateOwningItemTotalItems(int incr, bool freeCollection)
        {
            ItemClass owningItem;

            if (incr == 0) //Nothing to update.
                return;

            owningItem = m_OwningItem;
            while (true)
            {
                owningItem.Children.m_TotalItems += incr;
                // With freeCollection set, a level whose total falls to zero drops its child
                // collection through RemoveChildren.
                if (freeCollection && owningItem.Children.m_TotalItems == 0) //Free memory.
                {
                    // The root is looked up from this collection's owning item's usage location at
                    // every level of the walk. That root keeps its child collection even when
                    // empty.
                    ItemClass rootItem = SftTree.GetRootItem(OwningControl, OwningItem.UsageLocation);
                    if (owningItem != rootItem) //Do not free child items of specific hidden roots.
                        owningItem.RemoveChildren();
                }
                // The walk ends after the topmost item, whose OwningItem is null.
                owningItem = owningItem.OwningItem;
                if (owningItem == null)
                    break;
            }
        }

        internal void ClearOwningItemVisibleItems()
        {
            ItemClass owningItem;

            owningItem = m_OwningItem;
            if (owningItem.Children.VisibleItems > 0)
                UpdateOwningItemVisibleItems(-owningItem.Children.VisibleItems);
        }

        /// <summary>
        /// Adds incr to each ancestor level, starting at the owning item. It stops at the first
        /// level whose item is hidden or collapsed, because rows under a collapsed item are not
        /// displayed. The check comes before the add, so a collapsed owning item changes nothing at
        /// all.
        /// </summary>
        internal void UpdateOwningItemVisibleItems(int incr)
        {
            ItemClass owningItem;

            if (incr == 0) //Nothing to update.
                return;

            owningItem = m_OwningItem;
            while (true)
            {
                if (!owningItem.Visible)
                    break;

                if (!owningItem.Expanded)
                    return;

                owningItem.Children.m_VisibleItems += incr;
                owningItem = owningItem.OwningItem;
                if (owningItem == null)
                    break;
            }
        }

        /// <summary>
        /// Counts the rows this collection adds when its parent opens: one per item, plus the
        /// visible descendants of each expanded item. For example, 3 items with one expanded over 4
        /// visible rows gives 7. The propagation does nothing unless the owning item already
        /// reports Expanded.
        /// </summary>
        internal void ExpandingParent()
        {
            int items;
            items = Count;
            foreach (ItemClass item in this)
            {
                if (item.Expanded)
                    items += item.TotalVisibleCount;
            }
            UpdateOwningItemVisibleItems(items);
        }

        /// <summary>
        /// VisibleItems reads 0 for a hidden owning item, so nothing happens then. If the owning
        /// item is already collapsed, the upward walk stops at once and only the local reset below
        /// takes effect.
        /// </summary>
        internal void CollapsingParent()
        {
            if (VisibleItems != 0)
            {
                UpdateOwningItemVisibleItems(-VisibleItems);
                m_VisibleItems = 0;
            }
        }

        /// <summary>
        /// Depth-first pass that copies every item's current expand flag into m_fLastExpandState,
        /// for this collection and all nested child collections.
        /// </summary>
        internal void SaveExpandState()
        {
            foreach (ItemClass item in this)
            {
                if (item.HasChildren)
                    item.Children.SaveExpandState();
                item.m_fLastExpandState = item.m_fExpanded;
            }
        }

        /// <summary>
        /// Re-expands only the items whose saved flag is set, parent before children, with
        /// DirectOnly. Items saved as collapsed are not collapsed here. Initializing is raised
        /// before the loop and cleared after it.
        /// </summary>
        internal void RestoreLastExpandState()
        {
            OwningControl.Initializing = true;
            foreach (ItemClass item in this)
            {
                if (item.m_fLastExpandState)
                    item.Expand(ExpandStyleEnum.DirectOnly);
                if (item.HasChildren)
                    item.Children.RestoreLastExpandState();
            }
            OwningControl.Initializing = false;
        }

        internal void Invalidate(bool fResize)
        {
            OwningItem.MarkInvalidOutsideIn(fResize);
        }

        internal int IndexOf(ItemClass Item)
        {
            return List.IndexOf(Item);
        }

        /// <summary>
        /// Attaches the item to this collection's owner and clears stale links before the list
        /// insert.
        /// </summary>
        internal void InsertItem(ItemClass item, int index)
        {
            item.m_OwningItem = OwningItem;
            item.m_NextInList = item.m_PreviousInList = null;
            List.Insert(index, item);
            // After the insert, Count already includes the new item, so a successor exists only
            // when index < Count - 1. For example, inserting at 2 into 5 items gives Count 6, and
            // the neighbours are at 1 and 3.
            if (index > 0)
            {
                item.m_PreviousInList = this[(index - 1)];
                this[(index - 1)].m_NextInList = item;
            }
            if (index < (Count - 1))
            {
                item.m_NextInList = this[(index + 1)];
                this[(index + 1)].m_PreviousInList = item;
            }
            // The item brings its own subtree: 1 for itself plus its descendants go into the
            // totals, and 1 plus its visible rows go into the visible counts.
            UpdateOwningItemTotalItems((1 + item.TotalChildCount), false);
            UpdateOwningItemVisibleItems((1 + item.TotalVisibleCount));
            // In the main items region the first inserted item becomes TopItem, the maximum level
            // and scrollbar are updated, and the repaint needs no resize. Header and footer
            // regions repaint with resize.
            if (item.UsageLocation == UsageLocationEnum.items)
            {
                if (OwningControl.TopItem == null)
                    OwningControl.TopItem = item;
                OwningControl.UpdateMaxLevel(item.Level);
                OwningControl.UpdateVerticalScrollbar();
                Invalidate(false); //not resized or moved
            }
            else
                Invalidate(true);
        }

        /// <summary>
        /// Removes one item and its subtree. It keeps counters, the sibling chain, the top row, the
        /// selection anchor and focus consistent, and raises no event.
        /// </summary>
        internal void RemoveAt(int index)
        {
            bool fWasVisible;
            ItemClass item;
            int totalVisibleCount, totalChildCount;
            ItemClass newTopItem;

            if (index < 0 || index >= Count)
                throw new ArgumentOutOfRangeException();

            // Counts are read up front, so the counter updates below use the values from before
            // the item is deselected, repainted and detached.
            item = this[index];
            fWasVisible = item.Visible;
            totalVisibleCount = item.TotalVisibleCount;
            totalChildCount = item.TotalChildCount;

            item.Selected = false;
            item.MarkInvalidInsideOut(true);
            newTopItem = OwningControl.TopItem;
            // A replacement top row is chosen in this order: the previous visible row, then the
            // next sibling, then the owner. The hidden root-level parent becomes null, meaning no
            // top row.
            if (item.UsageLocation == UsageLocationEnum.items)
            {
                if (item == OwningControl.TopItem)
                {
                    newTopItem = item.PreviousVisible;
                    if (newTopItem == null)
                        newTopItem = item.NextSibling;
                    if (newTopItem == null)
                        newTopItem = OwningItem;
                    if (newTopItem == OwningControl.m_RootLevelParent)
                        newTopItem = null;
                }
                // Anchors are cleared when they are the item or when item.IsParent reports a
                // match, so they cannot point into the removed subtree.
                if (OwningControl.SelAnchorItem == item || item.IsParent(OwningControl.SelAnchorItem))
                    OwningControl.SelAnchorItem = null;
                if (OwningControl.SelAnchorCell != null)
                {
                    if (OwningControl.SelAnchorCell.OwningItem == item || item.IsParent(OwningControl.SelAnchorCell.OwningItem))
                        OwningControl.SelAnchorCell = null;
                }
            }

            // Negative increments take the item and its subtree out of the visible counts and
            // totals. The totals pass may free collections that become empty.
            UpdateOwningItemVisibleItems(-(1 + totalVisibleCount));
            UpdateOwningItemTotalItems((-(1 + totalChildCount)), true);
            if (Count > 0)
            {
                // The item is still in the list here, so index - 1 and index + 1 are its two
                // neighbours; they are joined to each other before the entry goes.
                if (index > 0)
                    this[(index - 1)].m_NextInList = item.m_NextInList;
                if (index < (Count - 1))
                    this[(index + 1)].m_PreviousInList = item.m_PreviousInList;
                List.RemoveAt(index);
            }

            // The detached item loses its links and owner. Add and the insert methods accept an
            // item whose OwningItem is null.
            item.m_NextInList = item.m_PreviousInList = null;
            item.m_OwningItem = null;

            if (OwningControl.FocusItem == item)
                OwningControl.FocusItem = null;
            if (OwningControl.FocusCell != null && OwningControl.FocusCell.OwningItem == item)
                OwningControl.FocusCell = null;

            // TopItem is assigned only after the list and counts are updated.
            if (item.UsageLocation == UsageLocationEnum.items)
                OwningControl.TopItem = newTopItem;

            OwningControl.UpdateVerticalScrollbar();

            Invalidate(item.UsageLocation != UsageLocationEnum.items); //definitely resized if in header or footer
        }

        /// <summary>
        /// Runs in one of two ways. When the owner is the region's root item, the counters are
        /// zeroed directly and the list is cleared. In the main items region this also clears
        /// selections, focus, the drop target, the top row and the maximum level. For any other
        /// owner, counts are subtracted from the ancestors, and then each direct item is
        /// deselected, loses focus, and has TopItem moved to the owner. The list itself is left for
        /// the caller to empty.
        /// </summary>
        internal void ClearAllItems(bool Selections, bool freeCollection)
        {
            ItemClass rootItem;

            rootItem = SftTree.GetRootItem(OwningControl, OwningItem.UsageLocation);
            //Remove all items, including regions.
            if (OwningItem == rootItem)
            {
                if (OwningItem.UsageLocation == UsageLocationEnum.items)
                {
                    if (Selections)
                        OwningControl.ClearSelections();
                    OwningControl.FocusObject = null;
                    OwningControl.DropTarget = null;
                }
                m_TotalItems = 0;
                m_VisibleItems = 0;
                if (OwningItem.UsageLocation == UsageLocationEnum.items)
                {
                    OwningControl.UpdateTopItem(null);
                    OwningControl.SetMaxLevel(0);
                }
                base.Clear();
            }
            //Remove all items from one of the regions.
            else
            {
                ClearOwningItemTotalItems(freeCollection);
                ClearOwningItemVisibleItems();
                foreach (ItemClass item in this)
                {
                    if (Selections)
                        item.Selected = false;
                    if (OwningControl.FocusItem == item)
                        OwningControl.FocusItem = null;
                    if (OwningControl.FocusCell != null && OwningControl.FocusCell.OwningItem == item)
                        OwningControl.FocusCell = null;
                    if (item.UsageLocation == UsageLocationEnum.items)
                    {
                        if (OwningControl.TopItem == item)
                            OwningControl.TopItem = OwningItem;
                    }
                }
            }
        }

        /// <summary>
        /// ClearAllItems runs first while the items are still listed, so their selection and focus
        /// state can be reset; base.Clear then drops them. The items keep their OwningItem and
        /// sibling links.
        /// </summary>
        [Description("Removes all items from the item collection.")]
        public new void Clear()
        {
            ClearAllItems(true, true);
            base.Clear();

            if (OwningItem.UsageLocation == UsageLocationEnum.items)
            {
                OwningControl.UpdateVerticalScrollbar();
                OwningItem.MarkInvalidOutsideIn(true);
            }
        }

        /// <summary>
        /// An item owned by a different item is rejected. An unowned item, or one already owned by
        /// this collection's owner, is appended.
        /// </summary>
        internal void Add(ItemClass item)
        {
            if (item.OwningItem != null && item.OwningItem != OwningItem)
                throw new ControlException("This item is already part of the control.");
            InsertItem(item, Count);
        }

        /// <summary>
        /// Creates an item with an explicit usage location instead of the owner's.
        /// </summary>
        internal ItemClass Add(UsageLocationEnum itemUsage)
        {
            ItemClass item;
            item = new ItemClass(OwningControl, OwningItem, itemUsage);
            InsertItem(item, Count);
            return item;
        }

        [Description("Adds a new item at the end of the item collection.")]
        public ItemClass Add()
        {
            ItemClass item;
            item = new ItemClass(OwningControl, OwningItem, OwningItem.UsageLocation);
            InsertItem(item, Count);
            return item;
        }

        /// <summary>
        /// Text i goes into cell i as a new text part. For example, {"A","B"} fills cells 0 and 1.
        /// An empty array gives an item with no text parts.
        /// </summary>
        [Description("Adds a new item at the end of the item collection. ")]
        public ItemClass Add(string[] CellTexts)
        {
            ItemClass newItem;
            int i;
            TextPartClass part;
            newItem = Add();
            i = 0;
            foreach (string CellText in CellTexts)
            {
                part = new TextPartClass(CellText);
                newItem.Cells[i++].Parts.Add(part);
            }
            return newItem;
        }

        [Description("Adds a new item at the end of the item collection.")]
        public ItemClass Add(string CellText)
        {
            ItemClass newItem;
            newItem = Add();
            newItem.Cells[0].Parts.Add(new TextPartClass(CellText));
            return newItem;
        }

        /// <summary>
        /// The new item takes the owner's usage location and lands at index 0, pushing every
        /// existing item down one place.
        /// </summary>
        [Description("Inserts a new item at the start of the item collection.")]
        public ItemClass InsertFirst()
        {
            ItemClass newItem;
            newItem = new ItemClass(OwningControl, OwningItem, OwningItem.UsageLocation);
            InsertItem(newItem, 0);
            return newItem;
        }

        internal ItemClass InsertFirst(ItemClass item)
        {
            if (item.OwningItem != null && item.OwningItem != OwningItem)
                throw new ControlException("This item is already part of the control.");
            InsertItem(item, 0);
            return item;
        }

        internal ItemClass InsertLast(ItemClass item)
        {
            if (item.OwningItem != null && item.OwningItem != OwningItem)
                throw new ControlException("This item is already part of the control.");
            InsertItem(item, Count);
            return item;
        }

        /// <summary>
        /// Inserts at the target's index plus one. For example, a target at index 2 puts the item
        /// at 3. A target not in this list throws.
        /// </summary>
        internal void InsertAfter(ItemClass ItemTarget, ItemClass item)
        {
            int i;
            if (item.OwningItem != null && item.OwningItem != OwningItem)
                throw new ControlException("This item is already part of the control.");
            i = IndexOf(ItemTarget);
            if (i == -1)
                throw new ControlException("The target item could not be found in this item collection.");
            InsertItem(item, (i + 1));
        }

        internal ItemClass InsertAfter(ItemClass ItemTarget)
        {
            ItemClass item;
            item = new ItemClass(OwningControl, OwningItem, OwningItem.UsageLocation);
            InsertAfter(ItemTarget, item);
            return item;
        }

        /// <summary>
        /// Inserts at the target's own index, which pushes the target down one place.
        /// </summary>
        internal void InsertBefore(ItemClass ItemTarget, ItemClass item)
        {
            int i;
            if (item.OwningItem != null && item.OwningItem != OwningItem)
                throw new ControlException("This item is already part of the control.");
            i = IndexOf(ItemTarget);
            if (i == -1)
                throw new ControlException("The target item could not be found in this item collection.");
            InsertItem(item, i);
        }

        internal ItemClass InsertBefore(ItemClass ItemTarget)
        {
            ItemClass item;
            item = new ItemClass(OwningControl, OwningItem, OwningItem.UsageLocation);
            InsertBefore(ItemTarget, item);
            return item;
        }

        /// <summary>
        /// The item is deselected before the lookup, so an item not in this collection is still
        /// deselected before the exception. ItemRemoved is raised while the item is still listed.
        /// </summary>
        internal void Remove(ItemClass Item)
        {
            int i;
            Item.Selected = false;
            i = List.IndexOf(Item);
            if (i == -1)
                throw new ControlException("The target item could not be found in this item collection.");
            OwningControl.CallItemRemoved(new ItemRemovedEventArgs(Item));
            RemoveAt(i);
        }

        /// <summary>
        /// Places Item relative to ItemTarget through ItemClass methods; this collection's own list
        /// is not touched. Any unlisted Style does nothing.
        /// </summary>
        internal void Copy(ItemClass Item, ItemClass ItemTarget, CopyStyleEnum Style)
        {
            if (ItemTarget == null)
                throw new ControlException("The target item is required (ItemTarget is null/Nothing).");

            switch (Style)
            {
                case CopyStyleEnum.BeforeTargetAsSibling:
                    ItemTarget.InsertBefore(Item);
                    break;
                case CopyStyleEnum.AfterTargetAsSibling:
                    ItemTarget.InsertAfter(Item);
                    break;
                case CopyStyleEnum.TargetAsParentInsertFirst:
                    // Ensures the target has a Children collection before inserting into it.
                    ItemTarget._CreateChildren = true;
                    ItemTarget.Children.InsertFirst(Item);
                    break;
                case CopyStyleEnum.TargetAsParentAdd:
                    ItemTarget.Add(Item);
                    break;
            }
        }

        /// <summary>
        /// Within the same control, the item is detached and appended. From another control, a copy
        /// is made for this control, the original is removed, and the copy is appended. Callers
        /// must use the returned item.
        /// </summary>
        internal ItemClass Move(ItemClass Item)
        {
            if (Item.OwningControl == OwningControl)
            {
                Item.Remove();
                Add(Item);
            }
            else
            {
                ItemClass NewItem;
                NewItem = Item.Copy(OwningControl, true);
                Item.Remove();
                Add(NewItem);
                Item = NewItem;
            }
            return Item;
        }

        /// <summary>
        /// The four target styles share three checks: a null target throws, a target equal to Item
        /// does nothing, and a target inside Item's subtree throws, since the item cannot become
        /// its own descendant. Within one control, the item is removed first because the insert
        /// methods reject an item owned elsewhere. Across controls, a copy is placed by the
        /// matching CopyStyle and the original is removed.
        /// </summary>
        internal ItemClass Move(ItemClass Item, ItemClass ItemTarget, MoveStyleEnum Style)
        {
            switch (Style)
            {
                case MoveStyleEnum.BeforeTargetAsSibling:
                    if (ItemTarget == null)
                        throw new ControlException("The target item is required (ItemTarget is null/Nothing).");
                    if (Item == ItemTarget) //Nothing to do.
                        return Item;
                    if (Item.IsParent(ItemTarget))
                        throw new ControlException("The target item is a child of the item being moved.");
                    if (Item.OwningControl == ItemTarget.OwningControl) //Move item in list
                    {
                        Item.Remove();
                        ItemTarget.InsertBefore(Item);
                    }
                    else //Copy item to different control - parents and children not copied
                    {
                        ItemClass NewItem;
                        NewItem = Item.Copy(ItemTarget, CopyStyleEnum.BeforeTargetAsSibling, true);
                        Item.Remove();
                        Item = NewItem;
                    }
                    break;
                case MoveStyleEnum.AfterTargetAsSibling:
                    if (ItemTarget == null)
                        throw new ControlException("The target item is required (ItemTarget is null/Nothing).");
                    if (Item == ItemTarget) //Nothing to do.
                        return Item;
                    if (Item.IsParent(ItemTarget))
                        throw new ControlException("The target item is a child of the item being moved.");
                    if (Item.OwningControl == ItemTarget.OwningControl) //Move item in list
                    {
                        Item.Remove();
                        ItemTarget.InsertAfter(Item);
                    }
                    else //Copy item to different control - parents and children not copied
                    {
                        ItemClass NewItem;
                        NewItem = Item.Copy(ItemTarget, CopyStyleEnum.AfterTargetAsSibling, true);
                        Item.Remove();
                        Item = NewItem;
                    }
                    break;
                case MoveStyleEnum.TargetAsParentInsertFirst:
                    if (ItemTarget == null)
                        throw new ControlException("The target item is required (ItemTarget is null/Nothing).");
                    if (Item == ItemTarget) //Nothing to do.
                        return Item;
                    if (Item.IsParent(ItemTarget))
                        throw new ControlException("The target item is a child of the item being moved.");
                    if (Item.OwningControl == ItemTarget.OwningControl) //Move item in list
                    {
                        Item.Remove();
                        ItemTarget._CreateChildren = true;
                        ItemTarget.Children.InsertFirst(Item);
                    }
                    else //Copy item to different control - parents and children not copied
                    {
                        ItemClass NewItem;
                        NewItem = Item.Copy(ItemTarget, CopyStyleEnum.TargetAsParentInsertFirst, true);
                        Item.Remove();
                        Item = NewItem;
                    }
                    break;
                case MoveStyleEnum.TargetAsParentAdd:
                    if (ItemTarget == null)
                        throw new ControlException("The target item is required (ItemTarget is null/Nothing).");
                    if (Item == ItemTarget) //Nothing to do.
                        return Item;
                    if (Item.IsParent(ItemTarget))
                        throw new ControlException("The target item is a child of the item being moved.");
                    if (Item.OwningControl == ItemTarget.OwningControl) //Move item in list
                    {
                        Item.Remove();
                        ItemTarget.Add(Item);
                    }
                    else //Copy item to different control - parents and children not copied
                    {
                        ItemClass NewItem;
                        NewItem = Item.Copy(ItemTarget, CopyStyleEnum.TargetAsParentAdd, true);
                        Item.Remove();
                        Item = NewItem;
                    }
                    break;
                // Puts the item before the row shown above it. That row may be on another level,
                // so the item can change parent.
                case MoveStyleEnum.UpHierarchy:
                    if (ItemTarget != null)
                        throw new ControlException("MoveStyleEnum.UpHierarchy requires the item target to be null/Nothing.");
                    ItemClass TargetItem;
                    TargetItem = Item.PreviousVisible;
                    if (TargetItem == null) //Nothing to do.
                        return Item;
                    Item.Remove();
                    TargetItem.InsertBefore(Item);
                    break;
                // Skips past the item's last dependent to the first row below its subtree. For
                // example, with A over visible children A1 and A2, that row is the one after A2.
                // If that row is expanded, the item becomes its first child; otherwise it goes
                // right after it.
                case MoveStyleEnum.DownHierarchy:
                    if (ItemTarget != null)
                        throw new ControlException("MoveStyleEnum.DownHierarchy requires the item target to be null/Nothing.");
                    ItemClass LastParent, TargetItem2;
                    LastParent = Item.LastDependent;
                    if (LastParent != null)
                        TargetItem2 = LastParent.NextVisible;
                    else
                        TargetItem2 = Item.NextVisible;
                    if (TargetItem2 == null) //Nothing to do.
                        return Item;
                    Item.Remove();
                    if (TargetItem2.Expanded)
                        TargetItem2.Children.InsertFirst(Item);
                    else
                        TargetItem2.InsertAfter(Item);
                    break;
                // The sibling styles swap the item with its neighbour on the same level. At either
                // end of the list, nothing changes.
                case MoveStyleEnum.UpSibling:
                    if (ItemTarget != null)
                        throw new ControlException("MoveStyleEnum.UpSibling requires the item target to be null/Nothing.");
                    ItemClass TargetItem3;
                    TargetItem3 = Item.PrevSibling;
                    if (TargetItem3 == null) //Nothing to do.
                        return Item;
                    Item.Remove();
                    TargetItem3.InsertBefore(Item);
                    break;
                case MoveStyleEnum.DownSibling:
                    if (ItemTarget != null)
                        throw new ControlException("MoveStyleEnum.DownSibling requires the item target to be null/Nothing.");
                    ItemClass TargetItem4;
                    TargetItem4 = Item.NextSibling;
                    if (TargetItem4 == null) //Nothing to do.
                        return Item;
                    Item.Remove();
                    TargetItem4.InsertAfter(Item);
                    break;
            }
            return Item;
        }

        [Browsable(false), Description("The specified item or cell.")]
        public ItemClass this[int ItemIndex] { get { return (ItemClass)List[ItemIndex]; } }

        [Browsable(false), Description("The specified item or cell.")]
        public CellClass this[int ItemIndex, int ColIndex] { get { return this[ItemIndex].Cells[ColIndex]; } }

        /// <summary>
        /// Reads 0 while the owning item is hidden, whatever the stored counter holds.
        /// </summary>
        [Browsable(false), Description("The total number of items in this item collection that are visible, including any immediate and indirect dependents that are visible.")]
        public int VisibleItems
        {
            get
            {
                if (!OwningItem.Visible)
                    return 0;
                return m_VisibleItems;
            }
        }

        [Browsable(false), Description("The total number of items in this item collection, including any immediate and indirect dependents.")]
        public int TotalItems
        {
            get { return m_TotalItems; }
        }

        /// <summary>
        /// Only items that have children are touched. Initializing is raised for the loop and
        /// cleared after it.
        /// </summary>
        [Description("Collapses all items in the item collection so their dependents become hidden.")]
        public void Collapse(CollapseStyleEnum Style)
        {
            OwningControl.Initializing = true;
            foreach (ItemClass item in this)
            {
                if (item.HasChildren)
                    item.Collapse(Style);
            }
            OwningControl.Initializing = false;
        }

        [Description("Expands all items in the item collection so their dependents become visible.")]
        public void Expand(ExpandStyleEnum Style)
        {
            OwningControl.Initializing = true;
            foreach (ItemClass item in this)
            {
                if (item.HasChildren)
                    item.Expand(Style);
            }
            OwningControl.Initializing = false;
        }

        /// <summary>
        /// First and Last are null on an empty collection.
        /// </summary>
        [Browsable(false), Description("The first item in the item collection.")]
        public ItemClass First { get { return ((Count > 0) ? this[0] : null); } }

        [Browsable(false), Description("The last item in the item collection.")]
        public ItemClass Last { get { return ((Count > 0) ? this[(Count - 1)] : null); } }

        /// <summary>
        /// The items are sorted in an array copy with Array.Sort, which is not stable, so items
        /// that compare equal may change order. Clear then resets counts, selection and focus, and
        /// each Add relinks and recounts the item. Add accepts the items because Clear leaves their
        /// OwningItem on this collection's owner.
        /// </summary>
        internal void SortOnly(IComparer Comparer, bool Recursive)
        {
            ICollection ic;
            Array items;

            ic = this;
            items = new ItemClass[Count];
            ic.CopyTo(items, 0);
            Array.Sort(items, Comparer);
            Clear();

            foreach (ItemClass item in items)
                Add(item);

            if (Recursive)
            {
                foreach (ItemClass item in this)
                {
                    if (item.HasChildren)
                    {
                        // The expand state read before the child sort is reapplied afterwards
                        // through Expand or Collapse.
                        bool fExpanded;
                        fExpanded = item.Expanded;
                        item.Children.SortOnly(Comparer, true);
                        if (fExpanded)
                            item.Expand(ExpandStyleEnum.Simple);
                        else
                            item.Collapse(CollapseStyleEnum.All);
                    }
                }
            }
        }

        /// <summary>
        /// Lists of 0 or 1 items return at once. TopItem must be set, since its VisibleIndex is
        /// read without a check. A null comparer sorts ascending by the first displayed visible
        /// column.
        /// </summary>
        [Description("Sorts the items in the item collection.")]
        public void Sort(IComparer Comparer, bool Recursive)
        {
            int CurrOffset, FirstOffset, LastOffset;
            ItemClass currentItem;

            if (Count <= 1)
                return;

            OwningControl.Initializing = true;

            currentItem = OwningControl.TopItem;
            CurrOffset = OwningControl.TopItem.VisibleIndex;
            FirstOffset = First.VisibleIndex;
            LastOffset = Last.VisibleIndex;

            if (Comparer == null)
                Comparer = new SortAscending(OwningControl.Columns.FirstDisplayedAndVisibleIndex);
            if (Recursive)
                SortOnly(Comparer, true);
            else
                SortOnly(Comparer, false);
            // If the top row lay within this collection's rows, the new first item becomes top.
            // For example, with first at 10 and last at 25, a top of 12 resets to First, while a
            // top of 30 stays. A negative first or last offset skips the reset.
            if (FirstOffset >= 0 && LastOffset >= 0 && CurrOffset >= FirstOffset && CurrOffset <= LastOffset)
                OwningControl.TopItem = First;
            else
                OwningControl.TopItem = currentItem;

            OwningControl.Initializing = false;
        }

        /// <summary>
        /// Ascending by the first displayed visible column, direct items only.
        /// </summary>
        [Description("Sorts the items in the item collection.")]
        public void Sort()
        {
            Sort(null, false);
        }

        [Description("Sorts the items in the item collection.")]
        public void Sort(IComparer Comparer)
        {
            Sort(Comparer, false);
        }

    }
}
