using System;
using System.ComponentModel;

using CommonLibrary.BaseClasses;

namespace EasyPhotoResize
{
    /// <summary>
    /// Класс значений
    /// </summary>
    public class Settings : BaseSettings<Settings>
    {
        /// <summary>
        /// Подтверждение отмены
		/// Default: true
        /// </summary>
         [DefaultValue(true)]
        public Boolean ConfirmProgressCancel
        {
            // When true, Stop asks for confirmation and its caption ends with an ellipsis.
            get;
            set;
        }

        /// <summary>
        /// Первый запуск
        /// Default: true
        /// </summary>
         [DefaultValue(true)]
         public Boolean FirstStart
        {
            get;
            set;
        }

         /// <summary>
         /// Масштабирование до максимального размера стороны
         /// Default: true
         /// </summary>
         [DefaultValue(true)]
         public Boolean AbsoluteSize
         {
             // When true, ResizeImage sets the longer side to MaxSize. When false, it scales both
             // sides by Percentage.
             get;
             set;
         }

         /// <summary>
         /// Масштаб в процентах
         /// Default: 100
         /// </summary>
         [DefaultValue(100)]
         public int Percentage
         {
             // Integer percent. Each side is computed as side * Percentage / 100 and truncated, so
             // 1001 at 50 gives 500.
             get;
             set;
         }

         /// <summary>
         /// Ширина рамки
         /// Default: 0
         /// </summary>
         [DefaultValue(0)]
         public int Border
         {
             // White margin in pixels on each side. It is taken twice out of each final dimension,
             // so the photo shrinks and the canvas does not grow.
             get;
             set;
         }

         /// <summary>
         /// Максимальный размер стороны
         /// Default: 800
         /// </summary>
         [DefaultValue(800)]
         public int MaxSize
         {
             get;
             set;
         }

         /// <summary>
         /// Качество сжатия JPEG
         /// Default: 80
         /// </summary>
         [DefaultValue(80)]
         public int Compression
         {
             // Read when the progress step is shown and passed to the JPEG encoder as the Quality
             // parameter.
             get;
             set;
         }

        public Settings()
            : base(string.Empty)
        {
        }
    }
}
