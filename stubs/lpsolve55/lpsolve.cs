// Stand-in for lp_solve's .NET wrapper (namespace lpsolve55), which no registry serves. It holds
// only the members that LinearProgramming calls, each handing on to the real lp_solve 5.5 library
// (Debian's lp-solve; LinearProgramming.dll.config maps "lpsolve55" to it). lp_solve's model
// handles are pointers, while the callers keep int handles, so this class hands out ints and maps
// them to the pointers; 0 means that lp_solve gave no model.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace lpsolve55
{
    public class lpsolve
    {
        public enum lpsolve_verbose { NEUTRAL = 0, CRITICAL = 1, SEVERE = 2, IMPORTANT = 3, NORMAL = 4, DETAILED = 5, FULL = 6 }

        [Flags]
        public enum lpsolve_presolve { PRESOLVE_NONE = 0, PRESOLVE_ROWS = 1, PRESOLVE_COLS = 2, PRESOLVE_LINDEP = 4 }

        public enum lpsolve_constr_types { LE = 1, GE = 2, EQ = 3 }

        const string Lib = "lpsolve55";

        static readonly Dictionary<int, IntPtr> models = new Dictionary<int, IntPtr>();
        static int lastHandle = 0;

        static int Register(IntPtr model)
        {
            if (model == IntPtr.Zero) return 0;
            lock (models)
            {
                models[++lastHandle] = model;
                return lastHandle;
            }
        }

        /// <summary>
        /// A handle that was never handed out, or that delete_lp has already freed, throws
        /// KeyNotFoundException here, because this stub looks each handle up in its table;
        /// lp_solve's own .NET wrapper keeps no such table and passes the handle straight to the
        /// library without this check.
        /// </summary>
        static IntPtr Model(int lp)
        {
            lock (models) return models[lp];
        }

        public static int make_lp(int rows, int columns) { return Register(lp_make_lp(rows, columns)); }
        public static int copy_lp(int lp) { return Register(lp_copy_lp(Model(lp))); }

        public static void delete_lp(int lp)
        {
            IntPtr model = Model(lp);
            lock (models) models.Remove(lp);
            lp_delete_lp(model);
        }

        public static void set_verbose(int lp, int verbose) { lp_set_verbose(Model(lp), verbose); }
        public static void set_minim(int lp) { lp_set_minim(Model(lp)); }
        public static void set_maxim(int lp) { lp_set_maxim(Model(lp)); }
        public static bool set_obj_fnex(int lp, int count, ref double row, ref int colno) { return lp_set_obj_fnex(Model(lp), count, ref row, ref colno); }
        public static bool add_columnex(int lp, int count, ref double column, ref int rowno) { return lp_add_columnex(Model(lp), count, ref column, ref rowno); }
        public static bool del_column(int lp, int column) { return lp_del_column(Model(lp), column); }
        public static bool set_bounds(int lp, int column, double lower, double upper) { return lp_set_bounds(Model(lp), column, lower, upper); }
        public static bool add_constraintex(int lp, int count, ref double row, ref int colno, lpsolve_constr_types constr_type, double rh) { return lp_add_constraintex(Model(lp), count, ref row, ref colno, (int)constr_type, rh); }
        public static bool set_rowex(int lp, int row_no, int count, ref double row, ref int colno) { return lp_set_rowex(Model(lp), row_no, count, ref row, ref colno); }
        public static bool set_constr_type(int lp, int row, lpsolve_constr_types con_type) { return lp_set_constr_type(Model(lp), row, (int)con_type); }
        public static bool set_rh(int lp, int row, double value) { return lp_set_rh(Model(lp), row, value); }
        public static bool del_constraint(int lp, int del_row) { return lp_del_constraint(Model(lp), del_row); }
        public static void set_presolve(int lp, lpsolve_presolve do_presolve, int maxloops) { lp_set_presolve(Model(lp), (int)do_presolve, maxloops); }
        public static int get_presolveloops(int lp) { return lp_get_presolveloops(Model(lp)); }
        public static int solve(int lp) { return lp_solve(Model(lp)); }
        public static double get_objective(int lp) { return lp_get_objective(Model(lp)); }
        public static bool get_variables(int lp, ref double var) { return lp_get_variables(Model(lp), ref var); }
        public static double get_var_primalresult(int lp, int index) { return lp_get_var_primalresult(Model(lp), index); }
        public static int get_Norig_rows(int lp) { return lp_get_Norig_rows(Model(lp)); }
        public static bool write_lp(int lp, string filename) { return lp_write_lp(Model(lp), filename); }

        [DllImport(Lib, EntryPoint = "make_lp")] static extern IntPtr lp_make_lp(int rows, int columns);
        [DllImport(Lib, EntryPoint = "copy_lp")] static extern IntPtr lp_copy_lp(IntPtr lp);
        [DllImport(Lib, EntryPoint = "delete_lp")] static extern void lp_delete_lp(IntPtr lp);
        [DllImport(Lib, EntryPoint = "set_verbose")] static extern void lp_set_verbose(IntPtr lp, int verbose);
        [DllImport(Lib, EntryPoint = "set_minim")] static extern void lp_set_minim(IntPtr lp);
        [DllImport(Lib, EntryPoint = "set_maxim")] static extern void lp_set_maxim(IntPtr lp);
        [DllImport(Lib, EntryPoint = "set_obj_fnex")] [return: MarshalAs(UnmanagedType.I1)] static extern bool lp_set_obj_fnex(IntPtr lp, int count, ref double row, ref int colno);
        [DllImport(Lib, EntryPoint = "add_columnex")] [return: MarshalAs(UnmanagedType.I1)] static extern bool lp_add_columnex(IntPtr lp, int count, ref double column, ref int rowno);
        [DllImport(Lib, EntryPoint = "del_column")] [return: MarshalAs(UnmanagedType.I1)] static extern bool lp_del_column(IntPtr lp, int column);
        [DllImport(Lib, EntryPoint = "set_bounds")] [return: MarshalAs(UnmanagedType.I1)] static extern bool lp_set_bounds(IntPtr lp, int column, double lower, double upper);
        [DllImport(Lib, EntryPoint = "add_constraintex")] [return: MarshalAs(UnmanagedType.I1)] static extern bool lp_add_constraintex(IntPtr lp, int count, ref double row, ref int colno, int constr_type, double rh);
        [DllImport(Lib, EntryPoint = "set_rowex")] [return: MarshalAs(UnmanagedType.I1)] static extern bool lp_set_rowex(IntPtr lp, int row_no, int count, ref double row, ref int colno);
        [DllImport(Lib, EntryPoint = "set_constr_type")] [return: MarshalAs(UnmanagedType.I1)] static extern bool lp_set_constr_type(IntPtr lp, int row, int con_type);
        [DllImport(Lib, EntryPoint = "set_rh")] [return: MarshalAs(UnmanagedType.I1)] static extern bool lp_set_rh(IntPtr lp, int row, double value);
        [DllImport(Lib, EntryPoint = "del_constraint")] [return: MarshalAs(UnmanagedType.I1)] static extern bool lp_del_constraint(IntPtr lp, int del_row);
        [DllImport(Lib, EntryPoint = "set_presolve")] static extern void lp_set_presolve(IntPtr lp, int do_presolve, int maxloops);
        [DllImport(Lib, EntryPoint = "get_presolveloops")] static extern int lp_get_presolveloops(IntPtr lp);
        [DllImport(Lib, EntryPoint = "solve")] static extern int lp_solve(IntPtr lp);
        [DllImport(Lib, EntryPoint = "get_objective")] static extern double lp_get_objective(IntPtr lp);
        [DllImport(Lib, EntryPoint = "get_variables")] [return: MarshalAs(UnmanagedType.I1)] static extern bool lp_get_variables(IntPtr lp, ref double var);
        [DllImport(Lib, EntryPoint = "get_var_primalresult")] static extern double lp_get_var_primalresult(IntPtr lp, int index);
        [DllImport(Lib, EntryPoint = "get_Norig_rows")] static extern int lp_get_Norig_rows(IntPtr lp);
        [DllImport(Lib, EntryPoint = "write_lp")] [return: MarshalAs(UnmanagedType.I1)] static extern bool lp_write_lp(IntPtr lp, string filename);
    }
}
