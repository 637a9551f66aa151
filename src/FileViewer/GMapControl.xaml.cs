/*
 * Shows a pannable tile map as a file viewer and pins a single point given as comma-separated
 * coordinate text. The constructor builds the map once: it fills the provider list, sets cache
 * mode, start position and zoom, then wires tile-load, click, zoom and list-selection events.
 * Opening a path parses it into longitude and latitude and adds a marker whose click, like a click
 * on the map, writes coordinates into the location text. Tile-load events update the title text.
 * Close removes markers but keeps the provider, position and zoom.
 */
using GMap.Core;
using GMap.WindowsPresentation;

using System;
using System.Windows.Input;

using DORREVEX.DF.PersistableService;
using DORREVEX.XDD.Control;

namespace DORREVEX.DF.Presentation.ViewControl.FileViewer {
  public partial class GMapControl : IFileViewer {
    public object OpenArgs { get; set; }

    public FileViewerType ViewerType => FileViewerType.GisMap;

    public GMapControl() {
      InitializeComponent();
      InitMapControl();
    }

    private void InitMapControl() {
      // The list shows each provider's Name, and index 0 is selected before the selection handler
      // is attached, so this first selection raises no event.
      combo.ItemsSource = GMapProviders.List;
      combo.DisplayMemberPath = "Name";
      combo.SelectedIndex = 0;

      mapMain.MapProvider = GMapProviders.AMap;

      // Tiles are requested from the server and also cached locally.
      mapMain.Manager.Mode = AccessMode.ServerAndCache;
      mapMain.Position = new PointLatLng(30.6940211, 104.12979126);

      mapMain.Zoom = 10;
      mapMain.DragButton = MouseButton.Left;

      mapMain.OnTileLoadStart += MainMap_OnTileLoadStart;
      mapMain.OnTileLoadComplete += MainMap_OnTileLoadComplete;
      mapMain.MouseLeftButtonDown += MapMain_MouseLeftButtonDown;
      mapMain.OnMapZoomChanged += mapMain_OnMapZoomChanged;

      combo.SelectionChanged += cmbMap_SelectionChanged;
      // The handler only reacts to later changes, so this line makes the map use the list's
      // selected entry from the start.
      mapMain.MapProvider = combo.SelectedItem as GMapProvider;
    }

    private void cmbMap_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
      mapMain.MapProvider = combo.SelectedItem as GMapProvider;
    }

    private void MapMain_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
      try {
        // The text update is queued on the dispatcher at Loaded priority instead of running inside
        // the mouse event; the captured event args are read when the queued action runs.
        Dispatcher.BeginInvoke(new Action(() => {
          var point = e.GetPosition(mapMain);
          // Pixel coordinates are truncated to whole pixels before conversion; the result is shown
          // with eight decimals.
          var latlng = mapMain.FromLocalToLatLng((int)point.X, (int)point.Y);

          location.Text = string.Format("{0}: {1}; {2}: {3}",
            DORREVEX.DF.FoundationService.Localization.Language.Get("LANGKEY_JingDu_00226"), latlng.Lng.ToString("F8"),
            DORREVEX.DF.FoundationService.Localization.Language.Get("LANGKEY_WeiDu_00227"), latlng.Lat.ToString("F8"));
        }), System.Windows.Threading.DispatcherPriority.Loaded);
      } catch { }
    }

    private void BindMapMarker(double longitude, double latitude) {
      // Only positive values get a marker; for example, 0 or -12.5 in either coordinate returns
      // with no marker and no text change.
      if (longitude <= 0 || latitude <= 0)
        return;

      // PointLatLng takes latitude first, the reverse of this method's parameter order.
      var shape = new GMap.WindowsPresentation.GMapMarker(new GMap.Core.PointLatLng(latitude, longitude));

      var info = new System.Wpf.Control.GMap.RadiuRectangle() {
        Longitude = longitude.ToString(),
        Latitude = latitude.ToString()
      };

      info.Clickd = Marker_Click;

      shape.Shape = info;
      // Shifts the shape so its bottom centre sits on the point; a 40 by 30 shape gets offset
      // (-20, -30).
      shape.Offset = new System.Windows.Point(-info.Width / 2, -info.Height);

      mapMain.Markers.Add(shape);

      location.Text = $"{DORREVEX.DF.FoundationService.Localization.Language.Get("LANGKEY_JingDu_00230")}: {longitude}; {DORREVEX.DF.FoundationService.Localization.Language.Get("LANGKEY_WeiDu_00231")}: {latitude}";
    }
    private void Marker_Click(string longitude, string latitude)
    {
        location.Text =$"{DORREVEX.DF.FoundationService.Localization.Language.Get("LANGKEY_JingDu_00228")}: {longitude}; {DORREVEX.DF.FoundationService.Localization.Language.Get("LANGKEY_WeiDu_00229")}: {latitude}";
    }

    private void mapMain_OnMapZoomChanged() {
      if (mapMain.Markers == null)
        return;

      if (mapMain.Markers.Count <= 0)
        return;

      foreach (var marker in mapMain.Markers) {
        // Only shapes implementing IResizeEnable are resized after a zoom change; other markers
        // keep their size.
        if (marker.Shape.GetType().IsImplementsInterface(typeof(System.Wpf.Control.GMap.IResizeEnable))) {
          (marker.Shape as System.Wpf.Control.GMap.IResizeEnable).Resize();
        }
      }
    }

    private void MainMap_OnTileLoadStart() {
      Dispatcher.BeginInvoke(new Action(() => {
        title.Text = DORREVEX.DF.FoundationService.Localization.Language.Get("LANGKEY_KaiShiJiaZai_00232");
      }), System.Windows.Threading.DispatcherPriority.Loaded);
    }

    private void MainMap_OnTileLoadComplete(long ElapsedMilliseconds) {
      Dispatcher.BeginInvoke(new Action(() => {
        // The localized text is a format string that receives the load time in milliseconds.
        title.Text = string.Format(DORREVEX.DF.FoundationService.Localization.Language.Get("LANGKEY_JiaZaiChengGongHaoShiElapsedMi_00233"), ElapsedMilliseconds);
      }), System.Windows.Threading.DispatcherPriority.Loaded);
    }

    public void Open(string path) {
      if (string.IsNullOrWhiteSpace(path))
        return;

      // Expects exactly "longitude,latitude", for example "104.1,30.7"; any other count of parts
      // or an unparsable part is ignored silently.
      var array = path.Split(',');
      if (array == null)
        return;

      if (array.Length != 2)
        return;

      double longitude, latitude;
      if (!double.TryParse(array[0], out longitude))
        return;

      if (!double.TryParse(array[1], out latitude))
        return;

      BindMapMarker(longitude, latitude);
    }

    public void Open(System.IO.Stream stream, string extension) {
    }

    public void Open(byte[] buffer, string extension) {
    }

    public void Open(IFileViewerArgs args) {
      Open(args.Path);
    }

    public void Close() {
      // Removes every marker.
      mapMain.Markers.Clear();
    }

    public string GetSelectionString() {
      return string.Empty;
    }

    public void Copy() {
    }

    public void SelectAll() {
    }

    public bool IsSupport(string extension) {
      // Ordinal, case-sensitive match, so ".MAP" is not supported.
      return extension == ".map";
    }
  }
}
