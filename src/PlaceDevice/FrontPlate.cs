/*
 * Lays out link devices on a front mounting plate and reads their arrangement back.
 * GetLinkPlacedFromLayout sorts the links already in PlacedDevices into rows by the Y position of
 * each link's RightPlacedLayout. It uses FindDownRowLink to peel off the lowest remaining row, and
 * it stores the rows top to bottom in PlacedLinkMatrix together with MaxLinkNumPerRow. PlacedLink
 * works the other way: it removes the current link placements, splits the given list items into
 * rows, places real, spare and blank items left to right with rows stepping downward, then groups
 * and centres the result. PlacedLink sets RightPlacedLayout on each link it places, so a later
 * GetLinkPlacedFromLayout can read them back.
 */
using Eplan.EplApi.Base;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.DataModel.Graphics;
using Eplan.EplApi.DataModel.Graphics.Connections;
using Eplan.EplApi.HEServices;
using Eplan.EplAddin.Addin1;
using Eplan.EplAddin.Addin1.CorrectDT;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eplan.EplAddin.Addin1.PlaceDevice
{
    public class FrontPlate : PlateArea
    {
        public FrontPlate(Function foundArea, Panel panel) : base(foundArea, panel)
        {
        }

        /// <summary>
        /// Largest row length found by the last GetLinkPlacedFromLayout call.
        /// </summary>
        public int MaxLinkNumPerRow { get; private set; }

        /// <summary>
        /// Rows of links from top to bottom, each row ordered left to right;
        /// GetLinkPlacedFromLayout clears and refills this same list instance.
        /// </summary>
        List<List<Link>> _placedLinkMatrix = new List<List<Link>>();
        internal List<List<Link>> PlacedLinkMatrix
        {
            get
            {
                return _placedLinkMatrix;
            }

            set
            {
                _placedLinkMatrix = value;
            }
        }

        /// <summary>
        /// Returns false when PlacedDevices holds no Link; otherwise it rebuilds the row matrix and
        /// hands the non-spare links to the panel in reading order.
        /// </summary>
        public bool GetLinkPlacedFromLayout()
        {
            List<Link> NotInlinks = PlacedDevices.OfType<Link>().ToList();
            if (!NotInlinks.Any()) return false;

            PlacedLinkMatrix.Clear();

            //调整top层
            bool over = false;
             
            // Each pass always removes at least one link, because the row found by FindDownRowLink
            // contains its own anchor link, so the loop ends once every link is assigned.
            while (!over)
            {
                List<Link> rowlinks = FindDownRowLink(NotInlinks,20);
                // Lower rows are found first and each new row is inserted at the front, so the
                // finished matrix runs from the top row down. For example, rows found at Y 100,
                // then 200, then 300 end up ordered 300, 200, 100.
                PlacedLinkMatrix.Insert(0, rowlinks);
                NotInlinks = NotInlinks.Except(rowlinks).ToList();
                over = !NotInlinks.Any();
            }
            if (!PlacedLinkMatrix.Any()) return false;
            // The count starts from the top row and is raised by any longer row below it.
            MaxLinkNumPerRow = PlacedLinkMatrix[0].Count;
            List<Device> SequencePlcedDevice = new List<Device>();
            foreach (var l in PlacedLinkMatrix)
            {
                // Spare links are left out of the sequence given to the panel, but they still
                // count toward the row lengths.
                SequencePlcedDevice.AddRange(l.Where(link => !link.IsSpareLink));
                if (l.Count > MaxLinkNumPerRow)
                {
                    MaxLinkNumPerRow = l.Count;
                }
            }

            Panel.UnplacedDevicestoPlaced(SequencePlcedDevice);
            return true;
        }
        /// <summary>
        /// Throws if linklist is empty, because First() is called on it. Positions come from the
        /// first point of each RightPlacedLayout bounding box.
        /// </summary>
        public List<Link> FindDownRowLink(List<Link> linklist, double distance)
        {
            //找到y值最小的连接，如果同一行有多个，则取x最小的一个
            Link first = linklist.First();
            // A link at least distance lower than the current candidate replaces it; a link within
            // distance of the candidate's height replaces it only if it lies further left. With
            // distance 20, a candidate at Y 100 is replaced by a link at Y 75, but a link at Y 85
            // is treated as the same row and compared by X.
            foreach (Link a in linklist)
            {
                PointD current = a.RightPlacedLayout.GetBoundingBox()[0];
                PointD firstPoint = first.RightPlacedLayout.GetBoundingBox()[0];
                //如果比当前连接低distance以上，则取新的连接
                if (firstPoint.Y - current.Y >= distance)
                { first = a;continue; }
                //如果是同一行，则取X值小的那个
                if (Math.Abs(current.Y - firstPoint.Y) < distance && current.X < firstPoint.X)
                {
                    first = a;
                }
            }
            double firstlinkY = first.RightPlacedLayout.GetBoundingBox()[0].Y;
            // The row is every link within distance of the anchor's Y, sorted left to right, so
            // links that are slightly misaligned vertically still join one row.
            var rowlinks = linklist.Where(l => Math.Abs(l.RightPlacedLayout.GetBoundingBox()[0].Y - firstlinkY) < distance).OrderBy(l => l.RightPlacedLayout.GetBoundingBox()[0].X).ToList();
            return rowlinks;
        }
        public void PlacedLink(List<LinkListViewItem> Items,int linkNumPerRow)
        {
            #region 备份 放置设置

            // Four placement settings are read here and written back at the end of the method, so
            // they end as they were before the call.
            Settings localsetting = new Settings();
            string OldDataovertaking = localsetting.GetStringSetting("USER.PanelLayoutGui.Settings.DataOvertaking", 0);
            bool OldGripperFromMacro = localsetting.GetBoolSetting("USER.PanelLayoutGui.Settings.GripperFromMacro", 0);
            string OldGripper = localsetting.GetStringSetting("USER.PanelLayoutGui.Settings.Gripper", 0);
            double OldRotateangle = localsetting.GetDoubleSetting("USER.PanelLayoutGui.Settings.RotationAngle", 0);

            #endregion


            List<Link> links = PlacedDevices.OfType<Link>().ToList();
            foreach (Link l in links)
            {
                // Each error is swallowed per function and per sub-placement, so one failed
                // removal does not stop the others. Functions without a group are removed
                // directly; for grouped functions, every valid sub-placement of the group is
                // removed instead.
                foreach (Function func in l.Placedfuctions)
                {
                    try
                    {
                        if (!func.IsValid) continue;
                        if (func.Group == null)
                        {
                            func.Remove();
                            continue;
                        }
                        foreach (var placement in func.Group.SubPlacements)
                        {
                            try
                            {
                                if (placement.IsValid) placement.Remove();
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    
                }
            }

            // The old links are dropped from PlacedDevices before being re-added as they are
            // placed below.
            PlacedDevices = PlacedDevices.Except(links).ToList();

            List<LinkListViewItem> leftItems = new List<LinkListViewItem>();
            foreach (LinkListViewItem item in Items)
            {
                leftItems.Add(item);
            }

            List<List<LinkListViewItem>> rowlinks = new List<List<LinkListViewItem>>();
            bool rowover = false;
            // Each pass takes min(linkNumPerRow, remaining) items: 7 items at 3 per row give rows
            // of 3, 3 and 1. An empty Items list still produces one empty row.
            while (!rowover)
            {
                int count = Math.Min(linkNumPerRow, leftItems.Count);
                List<LinkListViewItem> linkSets = new List<LinkListViewItem>();
                linkSets.AddRange(leftItems.GetRange(0, count));
                leftItems.RemoveRange(0, count);
                rowover = !leftItems.Any();
                rowlinks.Add(linkSets);
            }
            PlacedFuncs = PlacedFuncs.Where(func => func.IsValid).ToList();
            PointD[] platebox = PlateBox.GetBoundingBox();
            // Start height measured down from the plate top. For example, a start setting of 3
            // gives 2.5 × 44.4 = 111 below platebox[1].Y.
            double Y = platebox[1].Y - (LannoTroSettings.Default.PlaceSetting_LinkStartHeigh - 0.5) * 44.4;
            bool havechannel = false;
            // If any remaining function reaches below the start height, the first row is placed
            // under the lowest of them instead.
            foreach (Function fuc in PlacedFuncs)
            {
                if (fuc.GetBoundingBox()[0].Y < Y)
                {
                    Y = fuc.GetBoundingBox()[0].Y;
                    havechannel = true;
                }
            }
            // The extra step below is 1.5 × 44.4 = 66.6 when other functions pushed the start
            // down, and 44.4 otherwise.
            if (havechannel)
            {
                Y =  Y- 44.4 * 1.5;
            }
            else
            {
                Y = Y- 44.4;
            }
            double X = platebox[0].X + 30;
            double Xoffset = 30;
            // Rows are 88.8 apart and items are separated by a 30-unit gap.
            double Yoffset = 88.8;
            PointD StartPoint = new PointD(platebox[0].X + 30, Y);
            Link MatrlLink = null;
            // Finds the first item that already has a device; blank and spare items take their
            // width and part from this link.
            foreach (List<LinkListViewItem> items in rowlinks)
            {
                foreach (LinkListViewItem item in items)
                {
                    if (item.Dev != null)
                    {
                        MatrlLink = (Link)item.Dev;
                        break;
                    }
                    if (MatrlLink != null) break;
                }
                if (MatrlLink != null) break;
            }
            List<Function> links2 = new List<Function>();
            foreach (List<LinkListViewItem> items in rowlinks)
            {
                foreach (LinkListViewItem item in items)
                {
                    if (item.IsBlankLink)
                    {
                        //什么都不放 只是增加一个位置
                        StartPoint.X += Xoffset + MatrlLink.Width;
                    }
                    else if (item.IsSpareLink)
                    {
                        //新建备用连接//强制水平放置
                        MountingPanelService mountingPanelService = new MountingPanelService();


                        PartRef partRef = MatrlLink.Partreflist[0];
                        Function func = new Function();
                        // The spare link is placed horizontally as a copy of the template link's
                        // main function, using the template's first part reference, at the current
                        // start point.
                        func = Device.creatplacement(PlateBox.Page, MatrlLink.MainFunction, RailDirection.horizontal, MatrlLink.Partreflist.First(), StartPoint);

                        NameService nameService = new NameService(func.Page);
                        // A dash is inserted between the plant prefix and the shown name unless
                        // the name already starts with one, so FullPlant "=A1" with "X5" or "-X5"
                        // both give "=A1-X5".
                        if (item.ShowName.First() == '-')
                        {
                            func.Name = this.Panel.PanelInfo.FullPlant + item.ShowName;
                        }
                        else
                        {
                            func.Name = this.Panel.PanelInfo.FullPlant + "-" + item.ShowName;
                        }

                        nameService.SetFullNameAndAdjustVisibleName(func.Page, func, func.VisibleNameParts);
                        StartPoint.X += Xoffset + MatrlLink.Width;


                        #region 备用连接编辑显示顶级功能
                        func.UseLocalPropertyPlacements = true;
                        // Inherited property texts are cleared, and at most the single context
                        // placement below is added back.
                        func.PropertyPlacements.ToList().ForEach(i => i.Remove());
                        if (LannoTroSettings.Default.PlaceSetting_ShowLinkName)
                        {
                            List<PropertyPlacement> PropertyPlacements = new List<PropertyPlacement>();
                            ContextPropertyPlacement contextPropertyPlacement = new ContextPropertyPlacement();
                            contextPropertyPlacement.Create(func, (AnyPropertyId)20010);
                            contextPropertyPlacement.Layer = ProjectInfo.VisibleNameLayer;
                            contextPropertyPlacement.Height = 1;
                            contextPropertyPlacement.Justification = TextBase.JustificationType.leftBottom;
                            contextPropertyPlacement.BasePoint = ContextPropertyPlacement.Enums.BasePoint.leftTop;
                            contextPropertyPlacement.Location = new PointD(0, 0);
                            PropertyPlacements.Add(contextPropertyPlacement);
                            func.ReorderPropertyPlacements(PropertyPlacements);
                        }
                        #endregion


                        Function[] fuctions = new Function[] { func as Function };
                        CorrectDT.CorrectDT.CorrentFuc(fuctions);
                        links2.Add(func);
                        // The spare gets its own Link object, built from the new function's first
                        // article reference, so it is tracked like the other placed devices.
                        item.Dev = new Link(new List<ArticleReference>() { func.ArticleReferences[0] }, Panel);
                        // The piece just placed is where a later reading of the layout finds the link.
                        item.Dev.RightPlacedLayout = func;
                        PlacedDevices.Add(item.Dev);
                    }
                    else
                    {
                        //单个连接
                        StartPoint = item.Dev.PlaceDevice(PlateBox, StartPoint, RailDirection.horizontal);
                        StartPoint.X += Xoffset;
                        links2.AddRange(item.Dev.Placedfuctions.ToList());
                        // FirstOrDefault leaves RightPlacedLayout null when nothing was placed for
                        // the device.
                        item.Dev.RightPlacedLayout = item.Dev.Placedfuctions.FirstOrDefault();
                        PlacedDevices.Add(item.Dev);
                    }
                }
                // After each row, Y moves down one row pitch and X returns to the left start.
                StartPoint.Y -= Yoffset;
                StartPoint.X = X;
            }

            // All newly placed functions are grouped so they can be moved as one block.
            Group g = new Group();
            g.Create(links2.ToArray());
            PlacedFuncs.AddRange(links2);

            //强制水平居中
            PointD[] box = g.GetBoundingBox();
            // Centres the group horizontally on the plate. With a plate spanning X 0 to 600 and a
            // group spanning X 50 to 350, moveX is 300 − 200 = 100.
            double moveX = (platebox[1].X + platebox[0].X) / 2 - ((box[1].X + box[0].X) / 2);
            double moveY = 0;
            // If the group's bottom falls below 22.2 above the plate bottom, the group is lifted
            // so its bottom sits exactly there; a bottom at 10 on a plate starting at 0 gives
            // moveY 12.2.
            if (box[0].Y < platebox[0].Y + 22.2)
            {
                moveY = platebox[0].Y + 22.2 - box[0].Y;
            }
            g.Location = new PointD(g.Location.X + moveX, g.Location.Y + moveY);

            #region 重设放置参数
            // Writes back the four values captured at the start of the method.
            localsetting.SetStringSetting("USER.PanelLayoutGui.Settings.DataOvertaking", OldDataovertaking, 0);
            localsetting.SetBoolSetting("USER.PanelLayoutGui.Settings.GripperFromMacro", OldGripperFromMacro, 0);
            localsetting.SetStringSetting("USER.PanelLayoutGui.Settings.Gripper", OldGripper, 0);
            localsetting.SetDoubleSetting("USER.PanelLayoutGui.Settings.RotationAngle", OldRotateangle, 0);
            
            #endregion

        }


        
    }
}
