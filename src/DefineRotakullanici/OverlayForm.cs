/*
 * Draws a click-through, always-on-top overlay across the primary screen that repaints every 40 ms
 * and shows one of three things, checked in order: a live dashed selection rectangle with its size
 * while an area selection is in progress, a finished red selection rectangle, or a red square
 * centred on the cursor or a frozen point. Callers switch modes through the public methods, which
 * all take screen coordinates that painting converts to client coordinates. The square's side is
 * read from SizeProvider on each paint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DefineRotakullanici
{
    public class OverlayForm : Form
    {
        /// <summary>
        /// The timer only invalidates, and each repaint reads Cursor.Position, so the drawings
        /// follow the mouse without the form handling any mouse events.
        /// </summary>
        private readonly System.Windows.Forms.Timer _timer;

        // Sabit (dondurulmuş) merkez
        private bool UseFrozenCenter = false;
        private Point? FrozenPoint = null;

        // Alan seçimi için yeni değişkenler
        private bool isAreaSelecting = false;
        private Point? areaStartPoint = null;
        private bool areaCompleted = false;
        private Rectangle? selectedAreaRect = null;

        /// <summary>
        /// Queried on every paint; when it is null or returns zero or less, no square is drawn.
        /// </summary>
        public Func<int> SizeProvider { get; set; }

        public OverlayForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;

            // Every pixel left magenta becomes see-through, so only the drawn outlines and text
            // are visible.
            BackColor = Color.Magenta;
            TransparencyKey = Color.Magenta;
            DoubleBuffered = true;

            // Covers only the primary screen, so points on other monitors convert to client
            // coordinates outside the form.
            var b = Screen.PrimaryScreen.Bounds;
            Location = new Point(b.Left, b.Top);
            Size = new Size(b.Width, b.Height);

            _timer = new System.Windows.Forms.Timer();
            _timer.Interval = 40;
            _timer.Tick += (s, e) => Invalidate();
            _timer.Start();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                // Tıklamayı altındaki pencereye geçir + araçlar arasında görünme
                cp.ExStyle |= 0x00080000 | 0x00000020 | 0x00000080; // WS_EX_LAYERED | WS_EX_TRANSPARENT | WS_EX_TOOLWINDOW
                return cp;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Alan seçimi modunda ise alan seçim çizimini yap
            if (isAreaSelecting && areaStartPoint.HasValue)
            {
                // The start is kept in screen coordinates and the end is the live cursor, so the
                // rectangle stretches as the mouse moves; Min and Abs handle dragging in any
                // direction, e.g. start (300,200) and cursor (100,250) give x 100, y 200, 200 x
                // 50.
                var startLocal = PointToClient(areaStartPoint.Value);
                var currentMouseLocal = PointToClient(Cursor.Position);

                int x = Math.Min(startLocal.X, currentMouseLocal.X);
                int y = Math.Min(startLocal.Y, currentMouseLocal.Y);
                int width = Math.Abs(currentMouseLocal.X - startLocal.X);
                int height = Math.Abs(currentMouseLocal.Y - startLocal.Y);

                var selectionRect = new Rectangle(x, y, width, height);

                // Dikdörtgen çiz
                using (var pen = new Pen(Color.Blue, 3))
                {
                    pen.DashStyle = DashStyle.Dash;
                    e.Graphics.DrawRectangle(pen, selectionRect);
                }

                // Ölçü bilgisi göster
                string sizeText = $"{width} x {height} px";
                using (var font = new Font("Arial", 10, FontStyle.Bold))
                using (var textBg = new SolidBrush(Color.FromArgb(180, 0, 0, 0)))
                using (var textBrush = new SolidBrush(Color.White))
                {
                    var textSize = e.Graphics.MeasureString(sizeText, font);
                    var textX = x;
                    // The label sits 5 px above the rectangle, or just inside its top edge when it
                    // would go above the top of the form.
                    var textY = y - textSize.Height - 5;
                    if (textY < 0) textY = y + 5;

                    e.Graphics.FillRectangle(textBg, textX, textY, textSize.Width + 6, textSize.Height + 2);
                    e.Graphics.DrawString(sizeText, font, textBrush, textX + 3, textY + 1);
                }

                return; // Alan seçimi modunda kare çizme
            }

            // Alan seçimi tamamlandıysa, seçilen alanı göster
            if (areaCompleted && selectedAreaRect.HasValue)
            {
                var rect = selectedAreaRect.Value;
                // Only the top-left corner is converted; the size carries over unchanged.
                var localRect = new Rectangle(PointToClient(new Point(rect.X, rect.Y)), rect.Size);
                
                using (var pen = new Pen(Color.Red, 3))
                {
                    e.Graphics.DrawRectangle(pen, localRect);
                }
                return;
            }

            // Normal kare çizimi
            int size = SizeProvider != null ? SizeProvider() : 0;
            if (size <= 0) return;

            // A frozen point replaces the cursor only when both the flag and the point are set.
            Point center = (UseFrozenCenter && FrozenPoint.HasValue)
                ? FrozenPoint.Value
                : Cursor.Position;

            var local = PointToClient(center);
            // E.g. size 50 with the centre at client (400,300) gives a square starting at
            // (375,275) with side 50.
            int half = size / 2;
            var rectNormal = new Rectangle(local.X - half, local.Y - half, size, size);

            using (var pen = new Pen(Color.Red, 2))
                e.Graphics.DrawRectangle(pen, rectNormal);
        }

        // Dondurulmuş merkez API
        public void SetFrozenCenter(Point screenPoint)
        {
            UseFrozenCenter = true;
            FrozenPoint = screenPoint;
            Invalidate();
        }

        public void ClearFrozenCenter()
        {
            UseFrozenCenter = false;
            FrozenPoint = null;
            Invalidate();
        }

        // Alan seçimi API
        public void StartAreaSelection(Point startScreenPoint)
        {
            // Starting a new selection discards any completed one, so the live rectangle takes
            // over painting.
            areaStartPoint = startScreenPoint;
            isAreaSelecting = true;
            areaCompleted = false;
            selectedAreaRect = null;
            Invalidate();
        }

        public void CompleteAreaSelection(Point adjustedEndPoint)
        {
            // Without a start point there is nothing to complete, so the call is ignored and the
            // state stays as it was.
            if (!areaStartPoint.HasValue) return;

            isAreaSelecting = false;
            areaCompleted = true;

            // Same normalisation as the live rectangle, but against the given end point instead of
            // the cursor; the result stays in screen coordinates.
            int x = Math.Min(areaStartPoint.Value.X, adjustedEndPoint.X);
            int y = Math.Min(areaStartPoint.Value.Y, adjustedEndPoint.Y);
            int width = Math.Max(areaStartPoint.Value.X, adjustedEndPoint.X) - x;
            int height = Math.Max(areaStartPoint.Value.Y, adjustedEndPoint.Y) - y;

            selectedAreaRect = new Rectangle(x, y, width, height);
            Invalidate();
        }

        public void ClearAreaSelection()
        {
            // Returns painting to the square mode; the frozen centre is left as it is.
            isAreaSelecting = false;
            areaCompleted = false;
            areaStartPoint = null;
            selectedAreaRect = null;
            Invalidate();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Stops the timer so its Tick no longer invalidates the closed form.
            _timer?.Stop();
            _timer?.Dispose();
            base.OnFormClosed(e);
        }
    }
}
