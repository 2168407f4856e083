/*
 * Wraps an Eyeshot Design for one opened 3D file and exposes it to the UI through bindable
 * properties, commands and view actions. The block-navigation commands work as a sequence.
 * OpenAssembly pushes the selected block reference onto its recorded parent stack and opens it.
 * CloseAssembly steps out one level, and ExitAssembly returns to the top level. After each of
 * these, Tree3DItems is rebuilt from the entities that are now open. PopulateTree walks entities
 * recursively and stores each node's parent-reference stack in its NodeTag, which OpenAssembly
 * later reuses. The remaining members zoom, print, export images or model files, and recolour the
 * viewport background.
 */
using CADViewer.Common.Mvvm;
using CADViewer.Enums;
using devDept.CustomControls;
using devDept.Eyeshot;
using devDept.Eyeshot.Control;
using devDept.Eyeshot.Entities;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Collections;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using NetTopologySuite.Geometries;
using devDept.Eyeshot.Control.Wpf;

namespace CADViewer.Model
{
    partial class CAD3DImageItem : ViewModelBase, IBaseCADItem
    {
        private string _FilePath;
        private string _FileName;
        /// <summary>
        /// The viewer that every command below reads and changes. It is set in the constructor and
        /// is not null-checked anywhere in this class.
        /// </summary>
        private Design _EyeShotDesign;
        private Tree3DItem _SelectTree3DItem;

        public SDKType SDKType => SDKType.CAD3DViewer;
        public string FilePath
        {
            get { return _FilePath; }
            set { Set(nameof(FilePath), ref _FilePath, value, false); }
        }
        public string FileName
        {
            get { return _FileName; }
            set { Set(nameof(FileName), ref _FileName, value, false); }
        }

        public Design EyeShotDesign
        {
            get { return _EyeShotDesign; }
            set { Set(nameof(EyeShotDesign), ref _EyeShotDesign, value, false); }
        }

        /// <summary>
        /// Bound to the tree selection. OpenAssembly acts only when this has a NodeTag, so
        /// selecting the root node (whose NodeTag is null) opens nothing.
        /// </summary>
        public Tree3DItem SelectTree3DItem
        {
            get { return _SelectTree3DItem; }
            set { Set(nameof(SelectTree3DItem), ref _SelectTree3DItem, value, false); }
        }

        /// <summary>
        /// Holds only the root node; the rest of the tree hangs under SubItems. PopulateTree clears
        /// and refills this collection when it is called without an item.
        /// </summary>
        public ObservableCollection<Tree3DItem> Tree3DItems { get; set; }
        public CAD3DImageItem(Design design, string path, string name) 
        {
            EyeShotDesign = design;
            FilePath = path;
            FileName = name;
            Tree3DItems = new ObservableCollection<Tree3DItem>();
        }

        #region Assembly Operation
        /// <summary>
        /// These are expression-bodied, so every read of a command property creates a new
        /// RelayCommand instance.
        /// </summary>
        public RelayCommand OpenAssemblyCommand => new RelayCommand(OpenAssembly);
        public RelayCommand CloseAssemblyCommand => new RelayCommand(CloseAssembly);
        public RelayCommand ExitAssemblyCommand => new RelayCommand(ExitAssembly);

        private void OpenAssembly()
        {
            try
            {
                if (SelectTree3DItem?.NodeTag != null)
                {
                    // Only a block reference that differs from the design's current one is pushed
                    // onto the node's parent stack. That stack, ending with the chosen reference,
                    // becomes the design's current stack before OpenCurrentBlock runs.
                    if (SelectTree3DItem.NodeTag.Entity is BlockReference blockRef && blockRef != EyeShotDesign.CurrentBlockReference)
                    {
                        SelectTree3DItem.NodeTag.Parents.Push(blockRef);
                        EyeShotDesign.SetCurrentStack(SelectTree3DItem.NodeTag.Parents,false);
                    }

                    // After opening, the tree is rebuilt from EyeShotDesign.Entities and the view
                    // is zoom-fitted. Any exception from these steps is caught and ignored.
                    EyeShotDesign.OpenCurrentBlock(true);
                    PopulateTree(EyeShotDesign.Entities);
                    EyeShotDesign.ZoomFit();
                    EyeShotDesign.Invalidate();
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Closes only the innermost open block, then rebuilds the tree from the block that is open
        /// afterwards.
        /// </summary>
        private void CloseAssembly()
        {
            Close(false);
            PopulateTree(EyeShotDesign.OpenBlock.Entities);
            EyeShotDesign.Invalidate();
        }

        /// <summary>
        /// Closes every open block at once, then rebuilds the tree from the design's top-level
        /// entities.
        /// </summary>
        private void ExitAssembly()
        {
            Close(true);
            PopulateTree(EyeShotDesign.Entities);
            EyeShotDesign.Invalidate();
        }

        /// <summary>
        /// Clears the selection, then either closes one level (exit false) or resets all open
        /// blocks (exit true). Afterwards it regenerates the open block's entities and recomputes
        /// the bounding box for the new level.
        /// </summary>
        public void Close(bool exit)
        {
            EyeShotDesign.Entities.ClearSelection();
            if (!exit)
            {
                EyeShotDesign.CloseOpenBlock(false);
            }
            else
            {
                EyeShotDesign.ResetOpenBlocks(false);
            }


            EyeShotDesign.OpenBlock.Entities.Regen(null);
            EyeShotDesign.UpdateBoundingBox();
        }

        /// <summary>
        /// Builds child nodes for entList under item and recurses into each block reference whose
        /// block exists in EyeShotDesign.Blocks; every entity it visits is made visible for its
        /// parent path. With no item, it clears Tree3DItems and adds a root named after the open
        /// block. With an item that has a NodeTag, it starts from that node's parents plus the
        /// node's own reference. Example: a root holding reference A, whose block contains a Line,
        /// gives root &gt; A &gt; Line, and the Line's stack contains A. item's old SubItems are
        /// replaced at the end.
        /// </summary>
        public void PopulateTree(IList<Entity> entList, Tree3DItem item = null)
        {
            Stack<BlockReference> parents = new Stack<BlockReference>();
            List<Tree3DItem> results = new List<Tree3DItem>();

            if (item == null) // DEFAULT
            {
                Tree3DItems.Clear();
                // add root node
                item = new Tree3DItem(EyeShotDesign.OpenBlock.Name)
                {
                    NodeTag = null,
                    IsRootNode = true,
                    IsExpanded = true,
                    IsSelected = true
                };
                Tree3DItems.Add(item);
            }
            else if (item.NodeTag != null) // not first time
            {
                // Enumerating a stack yields its top first, and the Stack constructor pushes items
                // in enumeration order, so reversing first keeps the order. For example, parents
                // with A on top over B give B, A, which push back into a stack with A on top. The
                // cast below requires the node's entity to be a BlockReference, and the recursive
                // call passes only such nodes.
                parents = item.NodeTag.Parents == null ? new Stack<BlockReference>() : new Stack<BlockReference>(item.NodeTag.Parents.Reverse());
                parents.Push((BlockReference)item.NodeTag.Entity);
                item.NodeTag.Entity.SetVisibility(true, parents);
            }

            for (int i=0; i < entList.Count; i++)
            {
                Entity ent = entList[i];

                if (ent is BlockReference)
                {
                    Block blockfound;
                    string blocknameReference = ((BlockReference)ent).BlockName;
                    // A reference whose block name is missing from EyeShotDesign.Blocks gets no
                    // node and is not recursed into.
                    if (EyeShotDesign.Blocks.TryGetValue(blocknameReference, out blockfound))
                    {
                        var childrenItem = new Tree3DItem(blocknameReference, item);
                        childrenItem.NodeTag = new NodeTag(ent, parents);
                        childrenItem.SubItems.Add(new Tree3DItem("child"));
                        results.Add(childrenItem);
                        if (childrenItem.NodeTag != null)
                        {
                            childrenItem.NodeTag.Entity.SetVisibility(true, parents);
                        }
                        PopulateTree(blockfound.Entities, childrenItem);
                    }
                }
                else
                {
                    // The label is the last dot-separated part of the runtime type name; for
                    // example, devDept.Eyeshot.Entities.Line gives Line.
                    string typeName = ent.GetType().ToString().Split('.').LastOrDefault();
                    var childrenItem = new Tree3DItem(typeName, item) { NodeTag = new NodeTag(ent, parents) };
                    childrenItem.NodeTag.Entity.SetVisibility(true, parents);

                    // A SketchEntity is still made visible but is left out of the tree.
                    if (ent is SketchEntity)
                        continue; // don't add.

                    results.Add(childrenItem);
                }
            }

            // Children replace item's previous SubItems in a single step after the loop, so each
            // rebuild drops the old children, including the "child" placeholder added before the
            // recursive call.
            item.SubItems.Clear();
            item.SubItems.AddRange(results.ToArray());
        }
        #endregion

        /// <summary>
        /// DoZoomIn and DoZoomOut set the same action mode, and neither changes the zoom by itself.
        /// </summary>
        public void DoZoomIn()
        {
            EyeShotDesign.ActionMode = actionType.Zoom;
        }

        public void DoZoomOut()
        {
            EyeShotDesign.ActionMode = actionType.Zoom;
        }

        /// <summary>
        /// Writes each open-block entity's layer and material names to the console, skipping null
        /// entries, before fitting the view.
        /// </summary>
        public void FitView()
        {
            // 打印具体的Layer和Material
            foreach (var entity in EyeShotDesign.OpenBlock.Entities)
            {
                if (entity is null)
                {
                    continue;
                }

                Console.WriteLine(entity.LayerName + "--" + entity.MaterialName);
            }

            EyeShotDesign.ZoomFit();
            EyeShotDesign.Invalidate();
        }

        public void PrintView()
        {
            try
            {
                // Opens the print preview at a fixed 1920 by 1080 size. Exceptions are caught and
                // ignored.
                EyeShotDesign.PrintPreview(new System.Drawing.Size(1920, 1080));
            }
            catch (Exception ex){}
        }

        /// <summary>
        /// Returns null when the dialog is cancelled, and false when no export writer matches or an
        /// exception occurs. Returns true after a raster write or once StartWork has been called.
        /// </summary>
        public bool? SaveAs()
        {
            try
            {
                SaveFileDialog saveDialog = new SaveFileDialog();
                saveDialog.Filter = "Bitmap (*.bmp)|*.bmp" +
                        "|" + "Portable Network Graphics (*.png)|*.png" +
                        "|" + "Windows metafile (*.wmf)|*.wmf" +
                        "|" + "Enhanced Windows Metafile (*.emf)|*.emf" +
                        "|" + ImportExportHelper.GetExportFilter(exportFormats.SurfaceAndBrep | exportFormats.Mesh);

                if (saveDialog.ShowDialog() == true)
                {
                    
                    List<string> rasterFormats = new List<string> {".bmp",".png",".wmf", ".emf"};
                    // Extensions are compared case-sensitively, so "Shot.PNG" does not count as
                    // raster and goes to GetExportWriter instead.
                    if (rasterFormats.Contains(Path.GetExtension(saveDialog.FileName)))
                    {
                        switch (Path.GetExtension(saveDialog.FileName))
                        {
                            case ".bmp":
                                EyeShotDesign.WriteToFileRaster(2 , saveDialog.FileName, ImageFormat.Bmp);
                                break;

                            case ".png":
                                EyeShotDesign.WriteToFileRaster(2 , saveDialog.FileName, ImageFormat.Png);
                                break;

                            case ".wmf":
                                EyeShotDesign.WriteToFileRaster(2 , saveDialog.FileName, ImageFormat.Wmf);
                                break;

                            case ".emf":
                                EyeShotDesign.WriteToFileRaster(2 , saveDialog.FileName, ImageFormat.Emf);
                                break;
                        }
                        return true;
                    }

                    var w = ImportExportHelper.GetExportWriter(saveDialog.FileName, EyeShotDesign);
                    if (w == null) return false;
                    // True is returned as soon as StartWork has been called with the writer.
                    EyeShotDesign.StartWork(w);
                    return true;
                }

                return null;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public void SetBackgroundColor(System.Drawing.Color color)
        {
            // Copies the System.Drawing colour channel by channel into a WPF colour. Using it for
            // both the top and bottom brushes gives a flat, ungraded background.
            var mediaColor = System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
            EyeShotDesign.ActiveViewport.Background = new devDept.Eyeshot.Control.BackgroundSettings
            {
                TopColor = new SolidColorBrush(mediaColor),
                BottomColor = new SolidColorBrush(mediaColor)
            };
            EyeShotDesign.ActiveViewport.Invalidate();
        }
    }
}
