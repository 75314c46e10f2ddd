using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace SyroLix.Views;

/// <summary>
/// Zooms Content from scale 1 upward and pans it. Offsets carry over from one gesture to the next.
/// </summary>
public class PinchToZoomContainer : ContentView
{
    private double _xOffset; //будет использоваться для ограничения пана по горизонтали
    private double _yOffset; //будет использоваться для ограничения пана по вертикали
    private double _currentScale = 1; //масштаб текущего состояния изображения
    private double _startScale = 1; //масштаб состояния, с которого начался пинч

    public PinchToZoomContainer()
    {
        var pinch = new PinchGestureRecognizer();
        pinch.PinchUpdated += OnPinchUpdated; //подписка на событие обновления жеста пинча
        GestureRecognizers.Add(pinch);

        var pan = new PanGestureRecognizer();
        pan.PanUpdated += OnPanUpdated; //подписка на событие обновления жеста пана
        GestureRecognizers.Add(pan);
    }

    private void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
    {
        if (e.Status == GestureStatus.Started) //если жест начался
        {
            // The anchor is moved to the top-left so that the translation formulas below measure
            // from that corner. Growth is scaled by the scale at the start of the pinch.
            _startScale = Content.Scale;
            Content.AnchorX = 0;
            Content.AnchorY = 0;
        }

        if (e.Status == GestureStatus.Running) //если жест в прогрессе
        {
            //вычисляем новый масштаб
            _currentScale += (e.Scale - 1) * _startScale;
            // Scale never drops below exactly 1. For example, with a start scale of 2 and e.Scale
            // of 1.1, the scale grows by 0.2.
            _currentScale = Math.Max(1, _currentScale);

            // ScaleOrigin is a 0..1 fraction of the container, so the current offset is converted
            // to the same fraction before subtracting.
            double xCenter = (Content.X + _xOffset) / Width;
            var xMax = Width / (Content.Width * _startScale);
            var xOrigin = (e.ScaleOrigin.X - xCenter) * xMax;

            double yCenter = (Content.Y + _yOffset) / Height;
            var yMax = Height / (Content.Height * _startScale);
            var yOrigin = (e.ScaleOrigin.Y - yCenter) * yMax;

            //вычисляем координаты точек, чтобы задать необходимое смещение
            double resultX = _xOffset - xOrigin * Content.Width * (_currentScale - _startScale);
            double resultY = _yOffset - yOrigin * Content.Height * (_currentScale - _startScale);

            //изменяем положение и масштаб объекта
            Content.TranslationX = resultX.Clamp(-Content.Width * (_currentScale - 1), 0);
            // Translation is kept between -(size × (scale − 1)) and 0, so the zoomed content's
            // edges never leave the container. For example, width 300 at scale 2 gives
            // TranslationX in [-300, 0].
            Content.TranslationY = resultY.Clamp(-Content.Height * (_currentScale - 1), 0);
            Content.Scale = _currentScale;
        }

        if (e.Status == GestureStatus.Completed) //если жест завершился
        {
            //запоминаем итоговый сдвиг
            _xOffset = Content.TranslationX;
            // Offsets are saved only on Completed, and the next pinch or pan starts from them.
            _yOffset = Content.TranslationY;
        }
    }

    public void OnPanUpdated(object sender, PanUpdatedEventArgs e)
    {
        // The exact comparison works because pinching clamps the scale to exactly 1.
        if (Content.Scale == 1) //если масштаб равен 1, то пан не нужен
            return;

        switch (e.StatusType)
        {
            case GestureStatus.Running:
                var x = e.TotalX * Scale + _xOffset;
                var y = e.TotalY * Scale + _yOffset;

                var objWight = Content.Width * Content.Scale;
                var objHeight = Content.Height * Content.Scale;
                // Pan limits are measured against the main page size. When the scaled content is
                // not larger on an axis, that axis is reset to 0.
                var checkWight = objWight > Application.Current.MainPage.Width;
                var checkHeight = objHeight > Application.Current.MainPage.Height;

                //Задаем ограничения пана по х и у
                if (checkWight)
                {
                    //Устанавливаем левую границу
                    var left = (objWight - Application.Current.MainPage.Width / 2) * -1;
                    if (x < left)
                        x = left;

                    //Устанавливаем правую границу
                    var right = Math.Min(Application.Current.MainPage.Width / 2, objWight / 2);
                    if (x > right)
                        x = right;
                }
                else
                    x = 0;

                if (checkHeight)
                {
                    //Устанавливаем верхнюю границу
                    var top = (objHeight - Application.Current.MainPage.Height / 2) * -1;
                    if (y < top)
                        y = top;

                    //Устанавливаем нижнюю границу
                    var bot = Math.Min(Application.Current.MainPage.Width / 2, objHeight / 2);
                    if (y > bot)
                        y = bot;
                }
                else
                    y = 0;

                Content.TranslationX = x;
                Content.TranslationY = y;
                break;

            case GestureStatus.Completed:
                //запоминаем итоговое смещение
                _xOffset = Content.TranslationX;
                // A cancelled pan stores nothing, so the next pan starts from the last completed
                // offset.
                _yOffset = Content.TranslationY;
                break;
        }
    }
}
