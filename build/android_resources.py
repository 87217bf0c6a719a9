#!/usr/bin/env python3
"""Makes the C# Resource class of an Android project with Debian's aapt.

Use: android_resources.py PROJECT_DIR INTERMEDIATE_DIR "Namespace;OtherNamespace..."
Copies PROJECT_DIR/Resources to INTERMEDIATE_DIR/res with file names lowercased (aapt
takes no capitals in them), runs aapt on it with Properties/AndroidManifest.xml to make
R.java, and writes INTERMEDIATE_DIR/Resource.Designer.cs: one Resource class in each
namespace named, with the names the files had.
"""
import os, re, shutil, subprocess, sys

FRAMEWORK = "/usr/share/android-framework-res/framework-res.apk"
FILE_TYPES = {"anim", "animator", "drawable", "font", "interpolator", "layout", "menu",
              "mipmap", "raw", "transition", "xml", "color"}
CLASS = {"anim": "Animation", "animator": "Animator", "array": "Array", "attr": "Attribute",
         "bool": "Boolean", "color": "Color", "dimen": "Dimension", "drawable": "Drawable",
         "font": "Font", "id": "Id", "integer": "Integer", "interpolator": "Interpolator",
         "layout": "Layout", "menu": "Menu", "mipmap": "Mipmap", "plurals": "Plurals",
         "raw": "Raw", "string": "String", "style": "Style", "styleable": "Styleable",
         "transition": "Transition", "xml": "Xml", "fraction": "Fraction"}
REF = re.compile(r"@(\+?)(%s)/([A-Za-z0-9_]+)" % "|".join(sorted(FILE_TYPES)))
PUBLIC = re.compile(r'(<public\s+type="(%s)"\s+name=")([A-Za-z0-9_]+)' % "|".join(sorted(FILE_TYPES)))


def file_base(f):
    return f[:-6] if f.endswith(".9.png") else os.path.splitext(f)[0]


def copy_resources(src, dst, names):
    # File names are gathered first: a reference is lowercased only when it names a file
    # (res/color/x.xml is a file, <color name="X"> in values is not).
    for folder in os.listdir(src):
        if folder.split("-")[0] in FILE_TYPES:
            for f in os.listdir(os.path.join(src, folder)):
                names.setdefault(folder.split("-")[0], {})[file_base(f).lower()] = file_base(f)
    lower_if_file = lambda kind, name: name.lower() if name.lower() in names.get(kind, {}) else name
    for folder in sorted(os.listdir(src)):
        kind = folder.split("-")[0]
        os.makedirs(os.path.join(dst, folder), exist_ok=True)
        for f in sorted(os.listdir(os.path.join(src, folder))):
            base, ext = os.path.splitext(f)
            if f.endswith(".9.png"):
                base, ext = f[:-6], ".9.png"
            lower = base.lower()
            if kind in FILE_TYPES:
                names.setdefault(kind, {})[lower] = base
            with open(os.path.join(src, folder, f), "rb") as h:
                data = h.read()
            if ext == ".xml":
                text = data.decode("utf-8")
                text = REF.sub(lambda m: "@%s%s/%s" % (m.group(1), m.group(2), lower_if_file(m.group(2), m.group(3))), text)
                text = PUBLIC.sub(lambda m: m.group(1) + lower_if_file(m.group(2), m.group(3)), text)
                data = text.encode("utf-8")
            with open(os.path.join(dst, folder, lower + ext), "wb") as h:
                h.write(data)


def main():
    project, inter, namespaces = sys.argv[1], sys.argv[2], [n for n in sys.argv[3].split(";") if n]
    inter = os.path.join(project, inter)
    res, gen = os.path.join(inter, "res"), os.path.join(inter, "rgen")
    shutil.rmtree(res, ignore_errors=True)
    shutil.rmtree(gen, ignore_errors=True)
    os.makedirs(res)
    os.makedirs(gen)
    names = {}
    if os.path.isdir(os.path.join(project, "Resources")):
        copy_resources(os.path.join(project, "Resources"), res, names)
    cmd = ["aapt", "package", "-f", "-m", "--auto-add-overlay", "-J", gen,
           "-M", os.path.join(project, "Properties", "AndroidManifest.xml"), "-I", FRAMEWORK, "-S", res]
    subprocess.run(cmd, check=True)
    rjava = [os.path.join(d, f) for d, _, fs in os.walk(gen) for f in fs if f == "R.java"]
    classes, current = {}, None
    for line in open(rjava[0], encoding="utf-8") if rjava else []:
        m = re.match(r"\s*public static final class (\w+) \{", line)
        if m:
            current = classes.setdefault(m.group(1), [])
            continue
        m = re.match(r"\s*public static final int\[\] (\w+)\s*=\s*\{", line)
        if m:
            current.append(["array", m.group(1), ""])
            continue
        m = re.match(r"\s*public static final int (\w+)\s*=\s*(\w+);", line)
        if m:
            current.append(["int", m.group(1), m.group(2)])
            continue
        if current and current[-1:] and current[-1][0] == "array" and not line.strip().startswith("}"):
            current[-1][2] += line.strip()
    out = ["// Made by build/android_resources.py from aapt's R.java: do not edit.", ""]
    for ns in namespaces:
        out += ["namespace %s" % ns, "{", "    public partial class Resource", "    {"]
        for kind, fields in classes.items():
            out += ["        public partial class %s" % CLASS.get(kind, kind.capitalize()), "        {"]
            for shape, name, value in fields:
                name = names.get(kind, {}).get(name, name)
                if shape == "array":
                    out.append("            public static int[] %s = new int[] { %s };" % (name, value.rstrip(",")))
                else:
                    out.append("            public const int %s = %s;" % (name, value))
            out.append("        }")
        out += ["    }", "}", ""]
    with open(os.path.join(inter, "Resource.Designer.cs"), "w", encoding="utf-8") as h:
        h.write("\n".join(out))


if __name__ == "__main__":
    main()
