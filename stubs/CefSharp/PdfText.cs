// Part of the stand-ins: writes text as a small, valid PDF (Helvetica, 10 pt, pages as needed).
// Used by the CefSharp off-screen stand-in and linked into the EP-Online stand-in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

internal static class PdfText
{
    /// <summary>
    /// Draws only the given lines as text, without wrapping; CefSharp's PDF printing lays out the
    /// rendered page.
    /// </summary>
    public static byte[] Create(string text, double widthInches, double heightInches)
    {
        var width = (int)Math.Round(widthInches * 72);
        var height = (int)Math.Round(heightInches * 72);
        var linesPerPage = Math.Max(1, (height - 72) / 14);
        var lines = (text ?? string.Empty).Replace("\r", string.Empty).Split('\n');
        var pages = Enumerable.Range(0, (lines.Length + linesPerPage - 1) / linesPerPage)
            .Select(page => lines.Skip(page * linesPerPage).Take(linesPerPage)).ToList();

        var objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>" };
        var kids = new List<string>();
        foreach (var pageLines in pages)
        {
            var content = new StringBuilder($"BT /F1 10 Tf 36 {height - 48} Td 14 TL\n");
            foreach (var line in pageLines)
            {
                content.Append('(').Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*\n");
            }

            content.Append("ET");
            objects.Add($"<< /Length {Encoding.GetEncoding(1252).GetByteCount(content.ToString())} >>\nstream\n{content}\nendstream");
            objects.Add($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {width} {height}] /Resources << /Font << /F1 3 0 R >> >> /Contents {objects.Count} 0 R >>");
            kids.Add($"{objects.Count} 0 R");
        }

        objects[1] = $"<< /Type /Pages /Kids [{string.Join(" ", kids)}] /Count {kids.Count} >>";

        var stream = new MemoryStream();
        var writer = new StreamWriter(stream, Encoding.GetEncoding(1252)) { NewLine = "\n" };
        writer.Write("%PDF-1.4\n");
        var offsets = new List<long>();
        for (var i = 0; i < objects.Count; i++)
        {
            writer.Flush();
            offsets.Add(stream.Length);
            writer.Write($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
        }

        writer.Flush();
        var xref = stream.Length;
        writer.Write($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
        foreach (var offset in offsets)
        {
            writer.Write(offset.ToString("0000000000", CultureInfo.InvariantCulture) + " 00000 n \n");
        }

        writer.Write($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
        writer.Flush();
        return stream.ToArray();
    }
}
